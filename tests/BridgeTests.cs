/*
 * Exercises the ad and pay bridge through the player's commands and direct calls: video and pay
 * results, delayed and pause-timed full ads, video icons, dialogs and small helpers. Each test
 * starts from the state MenuTest sets up, with empty prefs and then the menu defaults. Those
 * defaults leave RemoveAds at 1, so tests that expect a full ad set it to 0 first. Printed returns
 * and clears what was printed since its last call, so calling it between steps resets the output.
 * Each timing rule is checked by placing two waits on either side of its delay.
 */
using System;
using System.Linq;
using com.sdkUnity;
using pay.unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BridgeTests : MenuTest
{
    /// <summary>
    /// Only result 1 runs the stored callback, and only once: 0 and 2 leave it pending, and the
    /// second 1 finds nothing left to run.
    /// </summary>
    [Fact]
    public void VideoResultRunsThePendingRewardOnceAndTypesMapToPositions()
    {
        int runs = 0;
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        Run("AdVedioCallBack handleResult 0", "AdVedioCallBack handleResult 2");
        Assert.Equal(0, runs);
        Run("AdVedioCallBack handleResult 1", "AdVedioCallBack handleResult 1");
        Assert.Equal(1, runs);

        Printed();
        foreach (AdVedioCallBack.VideoType type in new[] { AdVedioCallBack.VideoType.videodoublecoins,
            AdVedioCallBack.VideoType.videoresume, AdVedioCallBack.VideoType.MainMenuwatchvideo })
        {
            AdVedioCallBack.type = type;
            Run("AdVedioCallBack ShowVideoByType");
        }
        // The (.|\n)* gaps span lines, so the pattern needs positions 22, 23 and 26 in that order,
        // one for each type.
        Assert.Matches("showVideo: 22(.|\n)*showVideo: 23(.|\n)*showVideo: 26", Printed());
    }

    /// <summary>
    /// Each delay is bracketed. The ad at 12 must not show by 0.16 s but must by 0.20 s. The start
    /// ad, at position 10, must not show by 0.26 s but must by 0.30 s.
    /// </summary>
    [Fact]
    public void DelayedFullAdsComeAfterTheirDelay()
    {
        PlayerPrefs.SetInt("RemoveAds", 0);
        Run("AdVedioCallBack showDelayFull 12", "wait 0.16");
        Assert.DoesNotContain("showFullAd", Printed());
        Run("wait 0.04");
        Assert.Contains("+++ showFullAd: 12", Printed());
        Run("AdVedioCallBack showDelayStart", "wait 0.26");
        Assert.DoesNotContain("showFullAd", Printed());
        Run("wait 0.04");
        Assert.Contains("+++ showFullAd: 10", Printed());
    }

    [Fact]
    public void PauseAdComesAfterFiveSecondsWithoutTouch()
    {
        PlayerPrefs.SetInt("RemoveAds", 0);
        // Waiting 4.9 s and then 5.1 s brackets the five-second wait for the pause ad at position
        // 11.
        Run("AdVedioCallBack stratPauseTimer", "wait 4.9");
        Assert.DoesNotContain("showFullAd", Printed());
        Run("wait 0.2");
        Assert.Contains("+++ showFullAd: 11", Printed());
    }

    [Fact]
    public void TouchRestartsThePauseWaitAndStopCancelsIt()
    {
        PlayerPrefs.SetInt("RemoveAds", 0);
        // The touch at 4 s restarts the count, so at 8 s only 4 s have passed since it and nothing
        // shows. After 1.2 s more, 5.2 s have passed and the ad appears.
        Run("AdVedioCallBack stratPauseTimer", "wait 4", "touch 1 1", "wait 4");
        Assert.DoesNotContain("showFullAd", Printed());
        Run("wait 1.2");
        Assert.Contains("+++ showFullAd: 11", Printed());
        Run("AdVedioCallBack stratPauseTimer", "wait 4", "AdVedioCallBack stopPauseTimer", "wait 2");
        Assert.DoesNotContain("showFullAd", Printed());
    }

    [Fact]
    public void TappingTheVideoIconShowsItsVideoAndPays200()
    {
        // The point (100, 0) lies on the level-menu icon, so the touch shows video 20. The 0.02 s
        // wait lets the 200-coin reward reach the pref, the first coin label and an alert.
        Run("Adunion4Unity ShowVideoIconLevelMenu", "touch 100 0");
        Assert.Contains("+++ showVideo: 20", Printed());
        Run("wait 0.02");
        Assert.Equal(200, Pref("TotalCoins"));
        Assert.Equal("200", Get<Text>("TotalCoins[0]").text);
        Assert.Contains("[ad SDK] alert dialog: Congratulations, You've got 200 coins!", Printed());
        // The weapon-store icon at (100, 50) shows video 21, and its 200 coins bring the total
        // from 200 to 400.
        Run("Adunion4Unity ShowVideoIconWeaponStore", "touch 100 50", "Adunion4Unity HiddenVideoIcon");
        Assert.Contains("+++ showVideo: 21", Printed());
        Assert.Equal(400, Pref("TotalCoins"));
    }

    [Fact]
    public void PayResultHandsTheProductOnceAndOnlyWhenPaid()
    {
        Adunion4Unity sdk = Adunion4Unity.Instance;
        string handed = null;
        int runs = 0;
        // The result is comma-separated. A leading 1 hands the third field to the callback once,
        // while a leading 0 or an empty string hands nothing.
        AdPayCallback.Instance.SetCallback(product => { handed = product; runs++; });
        AdPayCallback.Instance.handleResult("0,2,pack");
        AdPayCallback.Instance.handleResult("");
        Assert.Equal(0, runs);
        AdPayCallback.Instance.handleResult("1,2,pack");
        AdPayCallback.Instance.handleResult("1,2,pack");
        Assert.Equal(1, runs);
        Assert.Equal("pack", handed);
    }

    [Fact]
    public void FirstUseSetsUpBothSdksWithTheirHandlers()
    {
        // Instance must register the player activity and both handler names, and put each callback
        // singleton on the GameObject found by that name. Reading it again gives the same object.
        Adunion4Unity sdk = Adunion4Unity.Instance;
        Assert.Same(com.unity3d.player.UnityPlayer.currentActivity, UnityApiAbsorb.activity);
        Assert.Equal("AdVedioCallBack", UnityApiAbsorb.handleName);
        Assert.Equal("PayCallback", UnityPayAbsorb.handleName);
        Assert.Same(AdVedioCallBack.Instance, GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
        Assert.Same(AdPayCallback.Instance, GameObject.Find("PayCallback").GetComponent<AdPayCallback>());
        Assert.Same(sdk, Adunion4Unity.Instance);
    }

    [Fact]
    public void FullAdIsFreeWhileAdsAreRemoved()
    {
        // With the default RemoveAds of 1, the ad at 11 is reported free. At 0 it is shown and no
        // free line is printed.
        Run("Adunion4Unity AndroidFullAd 11");
        Assert.Contains("+++ Full Ad index: 11 is Free!", Printed());
        PlayerPrefs.SetInt("RemoveAds", 0);
        Run("Adunion4Unity AndroidFullAd 11");
        string printed = Printed();
        Assert.Contains("+++ showFullAd: 11", printed);
        Assert.DoesNotContain("Free", printed);
    }

    [Fact]
    public void DialogsAndToastsReachTheSdk()
    {
        // ShowVideoRewardDlg 10 20 doubles both amounts to Gold: 20, Cash: 40. With no amounts it
        // gives the 200-coin alert.
        Run("Adunion4Unity ExitGame", "Adunion4Unity ShowToast hi", "Adunion4Unity Toast note",
            "Adunion4Unity ShowVideoRewardDlg 10 20", "Adunion4Unity ShowVideoRewardDlg");
        string printed = Printed();
        Assert.Contains("[ad SDK] exit dialog: Are you sure exit game?", printed);
        Assert.Contains("[ad SDK] toast: hi", printed);
        Assert.Contains("[ad SDK] alert dialog: note", printed);
        Assert.Contains("[ad SDK] alert dialog: Congratulations! Get a double rewards, Gold: 20, Cash: 40", printed);
        Assert.Contains("[ad SDK] alert dialog: Congratulations, You've got 200 coins!", printed);
    }

    [Fact]
    public void MaskLogoShowsAndHidesOnce()
    {
        // A repeated show or close prints nothing, so each state change prints one line.
        Run("Adunion4Unity ShowMaskLogo", "Adunion4Unity ShowMaskLogo");
        Assert.Single(Printed().Split('\n'), line => line.Contains("mask logo shown"));
        Run("Adunion4Unity CloseMaskLogo", "Adunion4Unity CloseMaskLogo");
        Assert.Single(Printed().Split('\n'), line => line.Contains("mask logo hidden"));
    }

    [Fact]
    public void PayChargesTheIdOrTheProductsId()
    {
        // Pay 3 charges id 3 with an empty product. Pay 0 with the 2000-coin product is charged as
        // id 2, so id 0 takes the product's own id.
        Run("Adunion4Unity Pay 3", "Adunion4Unity Pay 0 " + InAppPurchaseScript.Consumable2000Coins);
        string printed = Printed();
        Assert.Contains("[pay SDK] charge 3 : unpaid", printed);
        Assert.Contains("[pay SDK] charge 2 " + InAppPurchaseScript.Consumable2000Coins + ": unpaid", printed);
    }

    [Fact]
    public void PayWithAnUnknownOrNullProductChargesNothing()
    {
        // An unknown product and a null product each print one Over PayId line and reach no
        // charge.
        Run("Adunion4Unity Pay 0 gold");
        Adunion4Unity.Instance.Pay(0, null);
        string printed = Printed();
        Assert.Equal(2, printed.Split('\n').Count(line => line.Contains("+++ Over PayId")));
        Assert.DoesNotContain("[pay SDK] charge", printed);
    }

    [Fact]
    public void VideoIconsShowAndHide()
    {
        Run("Adunion4Unity ShowVideoIconLevelMenu");
        Assert.Equal("doublereward_icon", Adunion4Unity.Instance.iconName);
        Run("Adunion4Unity ShowVideoIconWeaponStore");
        Assert.Equal("weaponreward_icon", Adunion4Unity.Instance.iconName);
        Run("Adunion4Unity HiddenVideoIcon");
        Assert.Equal("", Adunion4Unity.Instance.iconName);
    }

    /// <summary>
    /// No shown icon, a point at (400, 0) and a Moved touch all fail. Only a Began touch at (100,
    /// 0) on the shown icon counts.
    /// </summary>
    [Fact]
    public void IconAreaNeedsAShownIconAndATouchBeganOnIt()
    {
        Assert.False(TouchOnIcon(TouchPhase.Began, 100, 0));
        Run("Adunion4Unity ShowVideoIconLevelMenu");
        Assert.False(TouchOnIcon(TouchPhase.Began, 400, 0));
        Assert.False(TouchOnIcon(TouchPhase.Moved, 100, 0));
        Assert.True(TouchOnIcon(TouchPhase.Began, 100, 0));
        Run("Adunion4Unity HiddenVideoIcon");
    }

    /// <summary>
    /// Adds one touch for the check and removes it afterwards, so it cannot reach later steps.
    /// </summary>
    private static bool TouchOnIcon(TouchPhase phase, float x, float y)
    {
        Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
        bool onIcon = Adunion4Unity.Instance.CheckInVideoIconArea();
        Input.touches.Clear();
        return onIcon;
    }

    [Fact]
    public void FakeServerTimeIsLocalSecondsSince1970()
    {
        // Counts local time, not UTC, from 1970. The 2 s margin covers the time between the two
        // reads.
        long expected = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
        Assert.InRange(Adunion4Unity.Instance.getFakeServerTime(), expected - 2, expected + 2);
    }

    [Fact]
    public void DealTextRewritesTheRewardLabels()
    {
        // x2 becomes +200 on any label, and text on a no_of_coins label becomes 200. Other text
        // stays unchanged.
        Adunion4Unity sdk = Adunion4Unity.Instance;
        Assert.Equal("+200", sdk.dealText("x2", new GameObject("label")));
        Assert.Equal("200", sdk.dealText("50", new GameObject("no_of_coins")));
        Assert.Equal("50", sdk.dealText("50", new GameObject("label")));
    }
}
