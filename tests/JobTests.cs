/*
 * Plays the game from empty prefs through the runner's typed commands and checks what each job
 * prints, saves to PlayerPrefs and leaves in the scene or in Time. Every Run in a test goes to the
 * same runner, so each call picks up where the last one stopped. ToGame reaches the first level
 * and ToWin wins it. Shown reads only the last dump in the output, so a check that uses it ends
 * its commands with show.
 */
using System.Linq;
using System.Text.RegularExpressions;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// One test for each job in shared/JOBS.md, played from the start.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The exact line that pressing Rate prints, checked in the menu and again on the win screen.
    /// </summary>
    private const string RateLink = "url: https://play.google.com/store/apps/details?id=com.example.taxi.driver";

    [Fact]
    public void SplashSavesTheProfileStartsTheAdsAndOpensTheMenuAfterThreeSeconds()
    {
        // 2.99 seconds is just short of the three-second switch, so scene 1 must not load yet;
        // 0.01 more at 802 reaches it.
        string output = Run("wait 2.99");

        Assert.Equal("Privelin", PlayerPrefs.GetString("UserPref", ""));
        Assert.Equal("YOUR_ADCOLONY_ZONE_ID", UserPreferences.adcolonyZoneId);
        Assert.True(Advertisement.IsReady() && AdColony.IsVideoAvailable(UserPreferences.adcolonyZoneId) && Chartboost.hasInterstitial(CBLocation.HomeScreen));
        Assert.Contains("ad: AdMob banner\nad: StartApp splash", output);
        Assert.DoesNotContain("scene: 1", output);

        output = Run("wait 0.01", "wait 3");
        // The menu must be the first thing printed in that batch, and no splash ad may come in the
        // three seconds after it.
        Assert.StartsWith("scene: 1 MainMenu\n", output);
        Assert.DoesNotContain("splash", output);
    }

    [Fact]
    public void PlayShowsAnInterstitialThenTaxiSelection()
    {
        Run("wait 3");

        // The interstitial line must come before the scene line, so the ad is shown before
        // TaxiSelection loads.
        Assert.StartsWith("ad: AdMob interstitial\nscene: 2 TaxiSelection", Run("press Play"));
    }

    [Fact]
    public void StoreButtonsOpenTheProfileLinks()
    {
        string output = Run("wait 3", "press More", "press Rate");
        // Everything from the first url line on must be the two links, in the order they were
        // pressed.
        Assert.Equal("url: https://play.google.com/store/apps/developer?id=Example+Studio\n" + RateLink + "\n", output.Substring(output.IndexOf("url:")));

        // ToWin skips its first wait because the menu is already open; the part after the win ad
        // and sound must be only the Rate link.
        Assert.Equal(RateLink + "\n", Run(ToWin.Skip(1).Append("press Rate").ToArray()).Split("ad: Unity video\nsound: win\n")[1]);
    }

    [Fact]
    public void PromotionButtonsOpenThePromotedLinks()
    {
        string output = Run("wait 3", "press Ad1", "press Ad2", "press Ad3", "press Ad4", "press Promo1", "press Promo2");

        // Captures the rest of each line after id=com.example., so the six presses must give the
        // six links in order.
        string[] links = Regex.Matches(output, "id=com.example.(.*)").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "game1", "game2", "game3", "game4", "promo1", "promo2" }, links);
    }

    [Fact]
    public void BackKeyShowsAnAdAndTheExitPanelThenQuits()
    {
        string output = Run("wait 3", "key Escape", "show");
        Assert.Contains("ad: AdColony video\nad: StartApp interstitial\n", output);
        Assert.Equal("ExitPanel", Shown(output, "ExitPanel"));

        Assert.Null(Shown(Run("press No", "show"), "ExitPanel"));
        // After No closes the panel, a second Escape prints the AdColony line and then quit; Yes
        // at 842 prints quit alone.
        Assert.EndsWith("ad: AdColony video\nquit\n", Run("key Escape"));
        Assert.Equal("quit\n", Run("press Yes"));
    }

    [Fact]
    public void EachGetCoinsPlaysAVideoThatAddsFiveHundredCoins()
    {
        // Coins go 500 in the menu, 1000 in TaxiSelection and 1500 in LevelSelection, one GetCoins
        // in each.
        Assert.Contains("ad: Unity rewardedVideo", Run("wait 3", "press GetCoins"));
        Assert.Equal(500, PlayerPrefs.GetInt("Coins", 0));

        Assert.Equal("Coins \"1000\"", Shown(Run("press Play", "press GetCoins", "show"), "Coins"));
        Run("press Select", "press GetCoins");
        Assert.Equal(1500, PlayerPrefs.GetInt("Coins", 0));

        // Builds Select, wait 3, ten crashes, GetCoins. Ten crashes fail the level, so this press
        // comes on the fail screen: 1500 + 500 = 2000.
        Run(Enumerable.Repeat("crash", 10).Prepend("wait 3").Prepend("press Select").Append("press GetCoins").ToArray());
        Assert.Equal(2000, PlayerPrefs.GetInt("Coins", 0));
    }

    [Fact]
    public void TaxiSelectionShowsTheFirstTaxiAndBuysTheNextOne()
    {
        PlayerPrefs.SetInt("Coins", 60000);
        string output = Run("wait 3", "press Play", "show");
        // null marks an object the dump does not show: an owned taxi shows no price or Unlock
        // button.
        Assert.Equal(new[] { "Coins \"60000\"", "Taxi1", "Speed fill 0.6", "Power fill 0.7", "Fuel fill 0.5", null, null }, new[] { "Coins", "Taxi1", "Speed", "Power", "Fuel", "Price", "Unlock" }.Select(n => Shown(output, n)));
        Assert.Equal(1, PlayerPrefs.GetInt("TaxiId", 0));

        output = Run("press Right", "show");
        Assert.Equal(new[] { null, "Taxi2", "Speed fill 0.7", "PriceText \"50000\"", "Unlock" }, new[] { "Taxi1", "Taxi2", "Speed", "PriceText", "Unlock" }.Select(n => Shown(output, n)));

        output = Run("press Unlock", "show");
        // Buying Taxi2 takes its price, 60000 − 50000 = 10000, shows Popup1, hides Unlock and
        // saves TaxiId 2.
        Assert.Equal(new[] { "Coins \"10000\"", "Popup1", null }, new[] { "Coins", "Popup1", "Unlock" }.Select(n => Shown(output, n)));
        Assert.Equal(2, PlayerPrefs.GetInt("TaxiId", 0));

        // Select and each Back must load their scene first, so only the first printed line is
        // checked.
        Assert.Equal("scene: 3 LevelSelection", Run("press Select").Split('\n')[0]);
        Assert.Equal("scene: 2 TaxiSelection", Run("press Back").Split('\n')[0]);
        Assert.Equal("scene: 1 MainMenu", Run("press Back").Split('\n')[0]);
    }

    [Fact]
    public void LevelSelectionUnlocksUpToTheSavedLevelAndPlaysTheChosenOne()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        string output = Run("wait 3", "press Play", "press Select", "show");
        // In the dump, Selected and Lock are indented under their level. With 3 levels unlocked,
        // level 3 starts selected and level 4 is locked.
        Assert.Matches("\n    2\n    3\n      Selected\n    4\n      Lock\n", output);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelId", 0));

        // Pressing a locked level keeps 2 selected and shows Popup, which is gone two seconds
        // later.
        output = Run("press 2", "press 4", "show");
        Assert.Matches("\n    2\n      Selected\n    3\n    4\n      Lock\n", output);
        Assert.Equal("Popup", Shown(output, "Popup"));
        Assert.Null(Shown(Run("wait 2", "show"), "Popup"));

        Assert.Matches("^ad: Chartboost interstitial\nscene: 4 Loading\n", Run("press Select"));
        // The level's timer is not shown until three seconds after the Loading scene loads: absent
        // at 2.99, present at 3.00.
        output = Run("wait 2.99", "show");
        Assert.Null(Shown(output, "TimeBarText"));
        Assert.Equal("TimeBarText \"4:00\"", Shown(Run("wait 0.01", "show"), "TimeBarText"));
    }

    [Fact]
    public void LevelStartShowsTheChosenTaxiLevelTaskTimeHitsAndFuel()
    {
        PlayerPrefs.SetString("Taxi3", "Unlocked");
        PlayerPrefs.SetInt("TaxiId", 3);
        string output = Run(ToGame.Append("show").ToArray());

        string[] names = { "Main Camera", "MiniMap", "Compass", "Taxi3", "Level1", "Pick", "Drop", "TimeBarText", "HitsBarText", "FuelBar" };
        // All three followers must target the chosen Taxi3. Pick is shown and Drop is not, since
        // nobody has been picked up yet.
        Assert.Equal(new[] { "Main Camera follows Taxi3", "MiniMap follows Taxi3", "Compass follows Taxi3", "Taxi3", "Level1", "Pick", null, "TimeBarText \"2:00\"", "HitsBarText \"X20\"", "FuelBar" }, names.Select(n => Shown(output, n)));
    }

    [Fact]
    public void GearRaceAndBrakeSetWhatTheVehicleReads()
    {
        Run(ToGame);

        Assert.Contains("Gear sprite ReverseGear", Run("press Gear", "show"));
        // The show's last line is what the vehicle reads: reverse gear with Race down gives −1.
        Assert.EndsWith("pedals: acceleration -1, brake 0\n", Run("down Race", "show"));
        string output = Run("up Race", "press Gear", "down Race", "down Brake", "show");
        Assert.Contains("Gear sprite DriveGear", output);
        Assert.EndsWith("pedals: acceleration 1, brake 1\n", output);
        // Releasing both pedals must bring both values back to 0.
        Assert.EndsWith("pedals: acceleration 0, brake 0\n", Run("up Race", "up Brake", "show"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndOffersRestartAndHome()
    {
        Run(ToGame);

        string output = Run("press Pause", "wait 2", "show");
        // Two seconds paused must leave the timer at 2:00 and the controls hidden.
        Assert.Equal(new[] { "ad: StartApp interstitial", "PausePanel", null, "TimeBarText \"2:00\"" }, new[] { output.Split('\n')[0], Shown(output, "PausePanel"), Shown(output, "Controls"), Shown(output, "TimeBarText") });

        output = Run("press Resume", "wait 1", "show");
        // After Resume, one second takes 2:00 to 1:59, so time runs again.
        Assert.Equal(new[] { null, "Controls", "TimeBarText \"1:59\"" }, new[] { "PausePanel", "Controls", "TimeBarText" }.Select(n => Shown(output, n)));

        Assert.Contains("scene: 5 Game", Run("press Pause", "press Restart"));
        Assert.Contains("scene: 1 MainMenu", Run("press Pause", "press Home"));
        // Home must leave timeScale at 1 after the pause set it otherwise.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PickUpParksFadesToTheOnboardCameraAndBoardsThePassengers()
    {
        Run(ToGame);

        // Half a second in the entry shows the parking bar at scale 0.5.
        Assert.Equal("ParkingBar scale 0.5", Shown(Run("drive Entry", "wait 0.5", "show"), "ParkingBar"));
        string output = Run("wait 3.1", "show");
        // 3.6 seconds in, the onboard camera is on, the fade is clear and Pick is still shown. The
        // taxi is kinematic and the passenger is walking near x = −2.
        Assert.Equal(new[] { "Camera camera on", "Fade alpha 0", "Pick" }, new[] { "Camera", "Fade", "Pick" }.Select(n => Shown(output, n)));
        Assert.True(GameObject.Find("Taxi1").GetComponent<Rigidbody>().isKinematic);
        Assert.Matches("Passenger1 at \\(-2\\.", Shown(output, "Passenger1"));

        output = Run("wait 1.5", "show");
        // 1.5 seconds later the passenger and Pick are gone and the fade is opaque.
        Assert.Equal(new[] { null, null, "Fade alpha 1" }, new[] { "Passenger1", "Pick", "Fade" }.Select(n => Shown(output, n)));

        output = Run("wait 2", "show");
        // Two more seconds bring back the driving camera and a non-kinematic taxi, and show Drop.
        Assert.Equal(new[] { "Camera camera off", "Drop" }, new[] { "Camera", "Drop" }.Select(n => Shown(output, n)));
        Assert.False(GameObject.Find("Taxi1").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void DropOffWalksThePassengersFromTheSpotsToTheDoor()
    {
        // ToWin.Take(7) is ToGame plus the pick-up (drive Entry, wait 8); the second drive Entry
        // starts the drop-off, stopped 3.52 seconds in.
        Run(ToWin.Take(7).Append("drive Entry").Append("wait 3.52").ToArray());

        string output = Run("show");
        Assert.Matches("Passenger1 at \\(102\\.9", Shown(output, "Passenger1"));
        Assert.Matches("Passenger2 at \\(101\\.9", Shown(output, "Passenger2"));
        Assert.Equal("Drop", Shown(output, "Drop"));

        // 0.75 seconds more ends the drop-off and hides Drop.
        Assert.Null(Shown(Run("wait 0.75", "show"), "Drop"));
    }

    [Fact]
    public void WinningPaysTheTimeAndLevelRewardsAndUnlocksTheNextLevel()
    {
        string output = Run(ToWin.Append("show").ToArray());

        Assert.Contains("ad: Unity video\nsound: win\n", output);
        string time = Shown(output, "TimeText").Split('"')[1];
        // Turns the remaining time into seconds times 5, e.g. "1:45" gives 105 × 5 = 525 and a
        // total of 2525.
        int timeReward = (int.Parse(time.Split(':')[0]) * 60 + int.Parse(time.Split(':')[1])) * 5;
        Assert.Equal(new[] { "TimeRewardText \"" + timeReward + "\"", "LevelRewardText \"2000\"", "TotalText \"" + (timeReward + 2000) + "\"" }, new[] { "TimeRewardText", "LevelRewardText", "TotalText" }.Select(n => Shown(output, n)));
        // The prefs started empty, so the saved coins equal the total.
        Assert.Equal(timeReward + 2000, PlayerPrefs.GetInt("Coins", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels", 0));

        Assert.Contains("scene: 3 LevelSelection", Run("press Next"));
    }

    [Fact]
    public void TimeOutCountsDownBorrowingAMinuteAndFailsAtZero()
    {
        Run(ToGame);

        // The waits add up: 1 + 59 + 51 + 9 = 120 seconds, the whole 2:00. 1:00 after 60 seconds
        // and 0:09 after 111 check the minute rollover.
        Assert.Equal("TimeBarText \"1:59\"", Shown(Run("wait 1", "show"), "TimeBarText"));
        Assert.Equal("TimeBarText \"1:00\"", Shown(Run("wait 59", "show"), "TimeBarText"));
        Assert.Equal("TimeBarText \"0:09\"", Shown(Run("wait 51", "show"), "TimeBarText"));

        string output = Run("wait 9", "show");
        Assert.Contains("ad: Unity video\nsound: fail\n", output);
        Assert.Equal(new[] { "TimeBarText \"0:00\"", "FailPanel" }, new[] { "TimeBarText", "FailPanel" }.Select(n => Shown(output, n)));
        // Failing sets timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void FuelRunsOutOnTheLongestLevel()
    {
        // With 9 levels unlocked, ToGame plays level 9.
        PlayerPrefs.SetInt("UnlockedLevels", 9);
        Run(ToGame);

        Assert.Equal("FuelBar scale 0.99857", Shown(Run("wait 1", "show"), "FuelBar"));
        // The level has not failed 696 seconds in, but fails within the next ten with 20-odd
        // seconds still on the clock.
        Assert.DoesNotContain("FailPanel", Run("wait 695", "show"));

        string output = Run("wait 10", "show");
        Assert.Contains("sound: fail", output);
        Assert.Equal("FailPanel", Shown(output, "FailPanel"));
        Assert.Matches("TimeBarText \"0:2\\d\"", Shown(output, "TimeBarText"));
    }

    [Fact]
    public void TenCrashesLeaveNoHitsAndFailTheLevel()
    {
        Run(ToGame);

        // One crash shows X9, nine more reach X0 and fail, and a crash after failing plays no
        // sound.
        Assert.Equal("HitsBarText \"X9\"", Shown(Run("crash", "show"), "HitsBarText"));
        string output = Run(Enumerable.Repeat("crash", 9).Append("show").ToArray());
        Assert.Contains("ad: Unity video\nsound: fail\n", output);
        Assert.Equal(new[] { "HitsBarText \"X0\"", "FailPanel" }, new[] { "HitsBarText", "FailPanel" }.Select(n => Shown(output, n)));
        Assert.DoesNotContain("sound", Run("crash"));
    }

    [Fact]
    public void TrafficLeavesEveryFiveSecondsAndHoldsForTheTaxi()
    {
        Run(ToGame);

        // Traffic leaves at five seconds: none at 4.99. Car1 and Car3 are moving 0.5 seconds after
        // leaving, and Car2 leaves five seconds after them.
        Assert.Null(Shown(Run("wait 4.99", "show"), "Car1"));
        string output = Run("wait 0.01", "wait 0.5", "show");
        Assert.Equal(new[] { "Car1 at (0, 0, 2.5) moving", "Car3 at (0, 0, 2.5) moving", null }, new[] { "Car1", "Car3", "Car2" }.Select(n => Shown(output, n)));
        Assert.Contains("Tire1 turned (", output);
        Assert.Contains("Car2 at", Run("wait 5", "show"));

        Assert.EndsWith(" held", Shown(Run("drive Car1", "wait 1", "show"), "Car1"));
        // Car1 stays held until five seconds after the taxi leaves it: held at 4.98, moving at
        // 5.00.
        Assert.EndsWith(" held", Shown(Run("drive Road", "wait 4.98", "show"), "Car1"));
        Assert.EndsWith(" moving", Shown(Run("wait 0.02", "show"), "Car1"));

        Assert.EndsWith(" held", Shown(Run("drive Car1", "wait 1", "drive Road", "wait 2", "drive Car1", "wait 3.5", "show"), "Car1"));
        // Each return to Car1 restarts that delay. Here only four seconds pass after the last
        // leave, so Car1 is still held.
        Assert.EndsWith(" held", Shown(Run("drive Road", "wait 1", "drive Car1", "wait 1", "drive Road", "wait 4", "show"), "Car1"));
    }

    [Fact]
    public void TheProfilePicksTheMenuUiAndTheShowcaseCamera()
    {
        string output = Run("wait 3", "show");
        // The saved profile shows its own menu UI and hides the other two.
        Assert.Equal(new[] { "Privelin", null, null }, new[] { "Privelin", "Galvodex", "Torteren" }.Select(n => Shown(output, n)));

        Assert.Equal("Main Camera camera on at (0.5, 1.25, -10)", Shown(Run("press Play", "show"), "Main Camera"));
    }

    [Fact]
    public void EachSceneLoadsABannerThatTheHelpersShowHideAndDestroy()
    {
        string output = Run(ToGame);
        // One banner per scene load, and ToGame loads six: scenes 0 to 5.
        Assert.Equal(6, Regex.Matches(output, "ad: AdMob banner\n").Count);

        // Calls the helpers directly, outside the runner, so only their four lines are printed, in
        // call order.
        output = Printed(() =>
        {
            AdsNetwork.HideAdmobBanner();
            AdsNetwork.ShowAdmobBanner();
            AdsNetwork.DestroyAdmobBanner();
            AdsNetwork.RemoveStartappBanner();
        });
        Assert.Equal("ad: AdMob banner hidden\nad: AdMob banner\nad: AdMob banner destroyed\nad: StartApp banner removed\n", output);
    }

    [Fact]
    public void TheShowcaseTurnsTheTaxisOneDegreeAFrame()
    {
        Run("wait 3", "press Play");
        float before = GameObject.Find("Taxis").transform.eulerAngles.y;

        Run("wait 0.5");
        // Half a second must turn the taxis back by 50°. The +360 and % keep the result in 0 to
        // 360: before = 20 gives 330. It is compared to three decimals.
        Assert.Equal((before - 50f + 360f) % 360f, GameObject.Find("Taxis").transform.eulerAngles.y, 3);
    }
}
