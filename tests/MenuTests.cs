/*
 * Walks the main menu, level selection and truck selection through clicks. It checks scene names,
 * PlayerPrefs values, lock and selection markers, and the cash text. "pref" commands seed
 * PlayerPrefs before the menus read them. Steps within a test build on each other; for example, a
 * truck is bought before it is selected.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Playing;

public class MenuTests
{
    [Fact]
    public void PlayGoesToLevelsAndTrucksToTruckSelection()
    {
        Start("wait 0.1", "click MainMenu play");
        Assert.Equal("LevelSelection", Scene);
        // The play route leaves isTruckButtonClicked false; the Trucks route sets it to true.
        Assert.False(GameConstant.isTruckButtonClicked);

        // Leaving the main menu for truck selection removes the top banner.
        Assert.Contains("AdMob destroys banner at Top", Run("key Escape", "wait 0.1", "click MainMenu Trucks"));
        Assert.Equal("TruckSelection", Scene);
        Assert.True(GameConstant.isTruckButtonClicked);
    }

    [Fact]
    public void LevelSelectionShowsUnlockedLevelsAndPlaysTheChosenOne()
    {
        Start("pref ForestLevelUnlocked 3", "click MainMenu play");
        // With 3 levels unlocked, locks 1 to 3 are hidden and locks 4 and 5 are shown.
        Assert.Equal(new[] { false, false, false, true, true }, new[] { "Lock1", "Lock2", "Lock3", "Lock4", "Lock5" }.Select(Shown));

        Run("click LevelSelection forestLevelClicked 2");
        // The chosen level is stored in forestLevelNumber, and the selection marker moves to it.
        Assert.Equal(2, PlayerPrefs.GetInt("forestLevelNumber"));
        Assert.True(Shown("Selected2"));
        Assert.False(Shown("Selected1"));

        Run("click LevelSelection playuttonlicked");
        Assert.Equal("GamePlayForest", Scene);
    }

    [Fact]
    public void TruckSelectionBrowsesBuysAndSelects()
    {
        Start("pref Cash 700", "click MainMenu Trucks", "wait 0.1", "click TruckSelection LeftButtonClicked");
        Assert.True(Shown("Truck3"));
        Assert.False(Shown("Truck1"));
        // One step left from the starting truck reaches Truck3, priced at 1000$.
        Assert.Equal("1000$", TextOf("Cost"));

        Run("click TruckSelection BuyButtonClicked");
        // 700$ is less than 1000$, so cash stays unchanged and the buy dialogue opens.
        Assert.Equal("700$", TextOf("Cash"));
        Assert.True(Shown("BuyDialogue"));

        Run("click TruckSelection RightButtonClicked");
        Assert.True(Shown("Truck1"));
        // Truck1 needs no purchase, so it offers the play button.
        Assert.True(Shown("PlayButton"));

        Run("click TruckSelection RightButtonClicked", "click TruckSelection BuyButtonClicked");
        // Truck2 costs 500$: 700 minus 500 leaves 200, and Truck2 is marked owned with 1.
        Assert.Equal("200$", TextOf("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Truck2"));
        Assert.False(Shown("BuyDialogue"));

        Run("click TruckSelection SelectButtonClicked");
        // Selecting stores the truck number and moves on to level selection.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedTruck"));
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void TheChosenTruckIsDrivenInTheLevel()
    {
        // Truck3 is marked owned by a pref, so it can be selected without buying it.
        Start("pref Truck3 1", "click MainMenu Trucks", "wait 0.1", "click TruckSelection LeftButtonClicked", "click TruckSelection SelectButtonClicked",
            "click LevelSelection forestLevelClicked 2", "click LevelSelection playuttonlicked");
        Assert.True(Shown("Truck3"));
        Assert.False(Shown("Truck1"));
        // Only the selected truck is active, and it is placed at level 2's start point.
        Assert.Equal(PositionOf("Start2"), PositionOf("Truck3"));
    }

    [Fact]
    public void AWatchedVideoAddsCashAndNoVideoAddsNothing()
    {
        Start("pref Cash 50", "click MainMenu Trucks", "wait 0.5", "click TruckSelection WatchVideoClicked", "wait 0.1");
        // A watched video adds 200$: 50 plus 200 gives 250.
        Assert.Equal("250$", TextOf("Cash"));

        // With both Chartboost and AppLovin off, no video plays and cash stays at 50$.
        Start("pref Cash 50", "noads Chartboost", "noads AppLovin", "click MainMenu Trucks", "wait 0.5", "click TruckSelection WatchVideoClicked", "wait 0.5");
        Assert.Equal("50$", TextOf("Cash"));
    }
}
