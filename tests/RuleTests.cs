/*
 * Drives the game through scripted input and checks the rules behind ad fallback, rewarded coins,
 * taxi browsing and unlocking, level unlocking, parking and passenger drops. Each test runs steps
 * with Run, which returns printed output. It reads object state through Shown or straight from
 * PlayerPrefs and the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void InterstitialsTryTheNamedNetworkThenTheFixedOrderUnlessAdsAreRemoved()
    {
        Run("wait 3");

        // With every network ready, the named network serves first, but an identical second call
        // gets Unity video instead.
        Assert.Equal("ad: Chartboost interstitial", Ad("chartboost", true, true, true, true, true));
        Assert.Equal("ad: Unity video", Ad("chartboost", true, true, true, true, true));
        Assert.Equal("ad: AdMob interstitial", Ad("unity", false, true, true, true, true));
        Assert.Equal("ad: StartApp interstitial", Ad("admob", false, false, true, true, true));
        // The named network is unready here, so it falls to AdColony rather than the ready
        // Chartboost.
        Assert.Equal("ad: AdColony video", Ad("startapp", false, false, false, true, true));
        Assert.Equal("", Ad("adcolony", false, false, false, false, false));
        // An unknown network name shows nothing even when every network is ready.
        Assert.Equal("", Ad("vungle", true, true, true, true, true));

        PlayerPrefs.SetInt("RemoveAds", 1);
        Assert.Equal("", Ad("unity", true, true, true, true, true));
        // Removing ads still lets Play go on to the taxi selection scene.
        Assert.Equal("scene: 2 TaxiSelection\n", Run("press Play"));
    }

    [Fact]
    public void OnlyAFinishedRewardedVideoPaysAndOnlyOnce()
    {
        Run("wait 3", "press Play");

        Advertisement.nextResult = ShowResult.Skipped;
        // A skipped video leaves the coin count at zero.
        Assert.Equal("Coins \"0\"", Shown(Run("press GetCoins", "show"), "Coins"));

        Assert.Equal("ad: Chartboost rewarded video\n", Printed(() => AdsNetwork.ShowIncentiveAd("chartboost")));
        Assert.Equal(500, PlayerPrefs.GetInt("Coins", 0));
        // The second identical call is served by Unity, and the reward adds another 500 rather
        // than replacing the total.
        Assert.Equal("ad: Unity rewardedVideo\n", Printed(() => AdsNetwork.ShowIncentiveAd("chartboost")));
        Assert.Equal(1000, PlayerPrefs.GetInt("Coins", 0));
    }

    [Fact]
    public void BrowsingStopsAtTheEndTaxisAndALockedTaxiIsNeverChosen()
    {
        string output = Run("wait 3", "press Play", "press Left", "show");
        // Pressing Left on the first taxi keeps Taxi1 shown.
        Assert.Equal(new[] { "Taxi1", null }, new[] { "Taxi1", "Taxi2" }.Select(n => Shown(output, n)));

        output = Run("press Right", "press Right", "press Right", "press Unlock", "show");
        // Three Right presses from Taxi1 stop on Taxi3. Unlocking it with no coins shows the
        // 750000 price and Popup2, and the coins stay at zero.
        Assert.Equal(new[] { null, "Taxi3", "PriceText \"750000\"", "Popup2", "Coins \"0\"" }, new[] { "Taxi2", "Taxi3", "PriceText", "Popup2", "Coins" }.Select(n => Shown(output, n)));
        Assert.Equal(1, PlayerPrefs.GetInt("TaxiId", 0));

        // Select then Back returns to the still-chosen Taxi1.
        Assert.Equal("Taxi1", Shown(Run("press Select", "press Back", "show"), "Taxi1"));
    }

    [Fact]
    public void ReplayingALowerLevelOrWinningTheLastOneUnlocksNothing()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 12);

        // The extra press picks level 11 after the first three steps, so the win is on a lower
        // level.
        Assert.Contains("sound: win", Run(ToWin.Take(3).Append("press 11").Concat(ToWin.Skip(3)).ToArray()));
        Assert.Equal(12, PlayerPrefs.GetInt("UnlockedLevels", 0));

        // Next from the win screen plays level 12, the last level.
        Assert.Contains("sound: win", Run(ToWin.Skip(3).Prepend("press Next").ToArray()));
        Assert.Equal(12, PlayerPrefs.GetInt("UnlockedLevels", 0));
        Assert.Contains("    12\n      Selected\n", Run("press Next", "show"));
        Assert.Equal(12, PlayerPrefs.GetInt("LevelId", 0));
    }

    [Fact]
    public void LeavingABayBeforeTheBarFillsEmptiesItAndParksNothing()
    {
        Run(ToGame);

        Assert.Null(Shown(Run("drive Entry", "wait 0.5", "drive Road", "show"), "ParkingPanel"));
        // Re-entering for 0.2 seconds shows a 0.2 scale, so the bar restarted from empty.
        Assert.Equal("ParkingBar scale 0.2", Shown(Run("drive Entry", "wait 0.2", "show"), "ParkingBar"));
        Assert.Equal("Camera camera off", Shown(Run("drive Road", "wait 3", "show"), "Camera"));
        // The taxi body stays non-kinematic, so it was not parked.
        Assert.False(GameObject.Find("Taxi1").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ADropEndsOnlyOnceEveryPassengerIsWithinHalfAMetreOfTheDoor()
    {
        string output = Run(ToWin.Take(7).Append("drive Entry").Append("wait 4.22").Append("show").ToArray());
        Transform door = GameObject.Find("Door").transform;
        Transform passenger = GameObject.Find("Passenger1").transform;

        Assert.Equal(new[] { "Drop", null }, new[] { "Drop", "Passenger2" }.Select(n => Shown(output, n)));
        // At 4.22 seconds the passenger is still over half a metre from the door, so Drop remains.
        Assert.InRange(passenger.position.x - door.position.x, 0.5f, 0.55f);
        Assert.Null(Shown(Run("wait 0.02", "show"), "Drop"));
        Assert.InRange(passenger.position.x - door.position.x, 0.45f, 0.5f);
    }

    private static string Ad(string priority, bool unity, bool admob, bool startapp, bool chartboost, bool adcolony)
    {
        // Trim removes the trailing newline, so a call that shows nothing compares equal to an
        // empty string.
        return Printed(() => AdsNetwork.ShowNonIncentiveAd(priority, unity, admob, startapp, chartboost, adcolony)).Trim();
    }
}
