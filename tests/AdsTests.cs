/*
 * Drives the ad manager through typed commands and checks the "shows" lines it prints. The tests
 * cover which network serves each ShowAdd call, how a network switched off with "noads" is passed
 * over for another, how a remote ad type overrides the rotation, and how the cross promotion opens
 * the store. Every FourAds call starts over from Playing.Start, so each scenario begins from the
 * same rotation.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Playing;

public class AdsTests
{
    /// <summary>
    /// Keeps printed order but drops every line without " shows ", such as "destroys" lines and
    /// other log output.
    /// </summary>
    static string[] AdsShown(string printed) => printed.Split('\n').Select(l => l.Trim()).Where(l => l.Contains(" shows ")).ToArray();

    static string[] FourAds(params string[] noAds)
    {
        string printed = Start(noAds) + Run("wait 0.5");
        // The banner line from start comes first, followed by one interstitial line per click.
        for (int i = 0; i < 4; i++) printed += Run("click AdsSDKManager ShowAdd", "wait 0.2");
        return AdsShown(printed);
    }

    [Fact]
    public void ShowAddRotatesNetworksAndFallsBack()
    {
        Assert.Equal(new[]
        {
            "AdMob shows banner at Top",
            "StartApp shows interstitial", "AdMob shows interstitial", "StartApp shows interstitial", "Chartboost shows interstitial",
        }, FourAds());
        // With Chartboost off, the fourth call, which Chartboost serves in the plain rotation,
        // falls back to AppLovin.
        Assert.Equal("AppLovin shows interstitial", FourAds("noads Chartboost").Last());
        // With AppLovin off as well, the same call falls back again, to StartApp.
        Assert.Equal("StartApp shows interstitial", FourAds("noads Chartboost", "noads AppLovin").Last());
        // With AdMob off, the banner line is absent and AdMob's second slot goes to AppLovin.
        Assert.Equal(new[]
        {
            "StartApp shows interstitial", "AppLovin shows interstitial", "StartApp shows interstitial", "Chartboost shows interstitial",
        }, FourAds("noads AdMob"));

        Start("wait 0.5");
        for (int i = 0; i < 3; i++) Run("click AdsSDKManager ShowAdd", "wait 0.2");
        // Three calls leave Chartboost next in the rotation, yet remote adstype 2 makes the fourth
        // call show StartApp.
        Assert.Equal(new[] { "StartApp shows interstitial" }, AdsShown(Run("remote adstype 2", "click AdsSDKManager ShowAdd")));
    }

    [Fact]
    public void AFailedStartAppLoadFallsBackToAppLovin()
    {
        Assert.Equal(new[] { "AdMob shows banner at Top", "AppLovin shows interstitial" }, AdsShown(Start("noads StartApp", "wait 0.5")));
    }

    [Fact]
    public void TheCrossPromotionShowsTheStoredImageAndOpensTheStore()
    {
        string image = Path.Combine(Application.streamingAssetsPath, "com.example.promo.jpg");
        // The promotion reads a stored image named after the package, so one byte is enough;
        // finally deletes it for the tests that follow.
        File.WriteAllBytes(image, new byte[] { 1 });
        try
        {
            Start();
            var ads = GameObject.Find("AdsSDKManager").GetComponent<DorvaRa.AdsSDKManager>();
            string printed = Run("wait 0.1", "remote packageName com.example.promo", "remote adstype 3", "click AdsSDKManager ShowAdd");
            Assert.Contains("loading from streaming assets", printed);
            Assert.True(ads.ShowCross);

            // A tap near the top right corner closes the promotion without opening the store.
            printed = Run("tap 1850 50");
            Assert.False(ads.ShowCross);
            Assert.DoesNotContain("OpenURL", printed);

            printed = Run("click AdsSDKManager ShowAdd", "tap 500 500", "tap 500 500");
            // Across two taps on the image, only one OpenURL line may appear.
            Assert.Single(printed.Split('\n'), l => l.StartsWith("Application.OpenURL market://details?id=com.example.promo"));
        }
        finally
        {
            File.Delete(image);
        }
    }
}
