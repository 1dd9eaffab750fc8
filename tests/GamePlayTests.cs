/*
 * Plays forest levels through Playing.StartLevel and checks the timer, the pause and fail
 * dialogues, the traffic and the triggers. It reads only shown objects, label text and positions.
 * Time moves on only through "wait" commands, so each expected timer value is the sum of the waits
 * before it.
 */
using UnityEngine;
using Xunit;
using static Playing;

public class GamePlayTests
{
    [Fact]
    public void TheLevelCountsDownPausesAndFailsWhenTimeIsOut()
    {
        StartLevel(3, "wait 0.1");
        // The selected level's start point decides where the truck is placed.
        Assert.Equal(PositionOf("Start3"), PositionOf("Truck1"));
        Assert.True(Shown("Level3"));
        Assert.False(Shown("Level1"));

        // The countdown starts only after the OK button, from 02:00.
        Run("click GamePlay okButtonClicked", "wait 0.1");
        Assert.Equal("02:00", TextOf("TimeBar"));

        // One running second takes 02:00 to 01:59; the five paused seconds do not count.
        Run("wait 1", "click GamePlay puaseButtonClicked", "wait 5");
        Assert.Equal("01:59", TextOf("TimeBar"));
        Assert.True(Shown("PauseDialogue"));

        Run("click GamePlay ResumeButtonClicked", "wait 1");
        // After resuming, one more second gives 01:58.
        Assert.Equal("01:58", TextOf("TimeBar"));

        // 119 s is more than the 118 s left, so the timer stops at 00:00 rather than going
        // negative, and the game freezes with timeScale 0.
        Run("wait 119");
        Assert.Equal("00:00", TextOf("TimeBar"));
        Assert.True(Shown("LevelFail"));
        Assert.True(Shown("WatchVideo"));
        Assert.Equal(0, Time.timeScale);

        // Escape from the fail screen leaves the level and restores timeScale to 1.
        Run("key Escape");
        Assert.Equal("TruckSelection", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AWatchedVideoGivesThirtySecondsAfterATimeOut()
    {
        // After a timeout, the video sets the timer to 00:30 and hides the fail dialogue.
        StartLevel(1, "click GamePlay okButtonClicked", "wait 61", "click GamePlay WatchVideoToHavetime", "wait 0.5");
        Assert.False(Shown("LevelFail"));
        Assert.Equal("00:30", TextOf("TimeBar"));

        Run("wait 2");
        // The countdown then runs again: 00:30 minus 2 s gives 00:28.
        Assert.Equal("00:28", TextOf("TimeBar"));
    }

    [Fact]
    public void WaterAndDroppedCargoFailTheLevelWithTheirMessages()
    {
        // Water fails the level only for the truck, not for a traffic car, and only after a delay
        // between 0.4 s and 0.6 s.
        StartLevel(1, "click GamePlay okButtonClicked", "trigger Water TrafficCar", "trigger Water Truck1", "wait 0.4");
        Assert.False(Shown("LevelFail"));
        Run("wait 0.2");
        Assert.True(Shown("LevelFail"));
        Assert.Equal("Drive Safe! , Sharp turns took many lives.  ", TextOf("FailText"));

        StartLevel(1, "click GamePlay okButtonClicked", "trigger Cargo Ground", "wait 1.1");
        Assert.True(Shown("LevelFail"));
        // Unlike a timeout, a dropped cargo offers no video.
        Assert.False(Shown("WatchVideo"));
        Assert.Equal("You dropped the Important weapons ", TextOf("FailText"));
    }

    [Fact]
    public void TrafficStopsNearTheTruckAndGoesOnWhenItLeaves()
    {
        StartLevel(1, "wait 1");
        Assert.True(PositionOf("TrafficCar").x > 0);

        Run("move Truck1 10 0 100", "wait 1");
        var stopped = PositionOf("TrafficCar");
        Run("wait 1");
        // A truck moved close to the traffic car stops it, so its position stays the same over the
        // next second.
        Assert.Equal(stopped, PositionOf("TrafficCar"));

        Run("move Truck1 300 0 0", "wait 1");
        // Once the truck is far away, the car moves on along x.
        Assert.True(PositionOf("TrafficCar").x > stopped.x);
    }

    [Fact]
    public void TheCameraTriggerShowsTheButtonAndClosesTheOtherSideForAWhile()
    {
        StartLevel(1, "trigger CameraTrigger Truck1");
        Assert.True(Shown("CameraButton"));
        Assert.True(GameObject.Find("CameraButton").GetComponent<Animator>().enabled);
        // The camera trigger shows the animated button and hides the other side's trigger.
        Assert.False(Shown("OtherSideTrigger"));

        Run("wait 5.1");
        Assert.False(Shown("CameraButton"));
        // After 5.1 s the button is gone, but the other side stays closed.
        Assert.False(Shown("OtherSideTrigger"));

        Run("wait 20");
        // After 25.1 s in all, the other side's trigger is back.
        Assert.True(Shown("OtherSideTrigger"));
    }

    [Fact]
    public void TheSlopeSetsTheXAngleOfTrafficAndKeepsItsHeading()
    {
        StartLevel(1);
        // The heading is set before the trigger so the test can check that the slope keeps it.
        GameObject.Find("TrafficCar").transform.eulerAngles = new Vector3(0, 90, 0);
        Run("trigger Slope TrafficCar");
        Assert.Equal(new Vector3(345, 90, 0), GameObject.Find("TrafficCar").transform.eulerAngles);
    }
}
