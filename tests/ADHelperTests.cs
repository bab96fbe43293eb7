/*
 * Runs the ad helper through xUnit tests. Before each test, purchase state, offer day, network,
 * SDK and helper instance are reset, and console output is captured so ads and payments can be
 * counted as text. Parallel runs are disabled because all of this is static, and time keeps
 * accumulating across tests, so each test only advances time relative to its own start.
 */
using System;
using System.IO;
using Assets.Scripts.LorleNex;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ADHelperTests
{
    private readonly StringWriter output = new StringWriter();
    private readonly ADHelper ads;
    private readonly UIConfirmDialogOz dialog;

    public ADHelperTests()
    {
        PlayerPrefs.SetInt("IsBuyHideADBilling", 0);
        PlayerPrefs.SetString("LastShowHideADBillingDay", "0");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        RiseSdk.Instance = new RiseSdk();
        // This is cleared so the new helper is not turned away as a second instance, which
        // StartUpLoadsSavedState shows happens otherwise.
        ADHelper.Instance = null;
        Console.SetOut(output);
        ads = Program.BuildScene();
        dialog = UIManagerOz.SharedInstance.confirmDialog;
        ads.StartGame();
    }

    private int Count(string text)
    {
        // Counts non-overlapping occurrences: splitting "a-a" on "a" gives three parts, so the
        // count is two.
        return output.ToString().Split(text).Length - 1;
    }

    [Fact]
    public void StartUpLoadsSavedState()
    {
        PlayerPrefs.SetInt("IsBuyHideADBilling", 1);
        ADHelper.Instance = null;
        Assert.True(Program.BuildScene().IsBuyHideADBilling);
        // With Instance now set, a second helper must come out destroyed.
        Assert.False(new GameObject().AddComponent<ADHelper>());
    }

    [Fact]
    public void StartGameResetsReviveCount()
    {
        ads.ShowReviveAD();
        ads.ShowReviveAD();
        Assert.False(ads.CanShowReviveAD());
        ads.StartGame();
        Assert.True(ads.CanShowReviveAD());
    }

    [Fact]
    public void PassLevelAdWaitsForInterval()
    {
        Time.Advance(2);
        ads.ShowPassLevelAD();
        ads.ShowPauseAD();
        Time.Advance(1);
        ads.ShowPassLevelAD();
        Time.Advance(2);
        ads.ShowPassLevelAD();
        // Of three calls, at 2, 3 and 5 seconds after the start with a pause ad at 2, exactly one
        // may show.
        Assert.Equal(1, Count("Ad shown: passlevel"));
    }

    [Fact]
    public void ReviveCheckNeedsNetworkAndRoll()
    {
        ads.ShowReviveADRate = 0;
        Assert.False(ads.CanShowReviveAD());
        ads.ShowReviveADRate = 1;
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(ads.CanShowReviveAD());
    }

    [Fact]
    public void RewardOrTimeoutRevivesOnce()
    {
        GameObject menu = UIManagerOz.SharedInstance.inGameVC.resurrectMenu2.gameObject;
        ads.ShowReviveAD();
        // The stub grants a loaded reward ad at once, so the menu closes straight away.
        Assert.False(menu.activeSelf);
        menu.SetActive(true);
        RiseSdk.Instance.IsRewardAdLoaded = false;
        Time.Advance(5);
        ads.ShowReviveAD();
        // Neither a failed reward nor a successful one for id 2 may close the menu; it closes only
        // when 5 seconds have passed.
        RiseSdkListener.OnRewardAdEvent(false, 1);
        RiseSdkListener.OnRewardAdEvent(true, 2);
        Time.Advance(4);
        Assert.True(menu.activeSelf);
        Time.Advance(1);
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void PauseAdThenDailyOffer()
    {
        ads.ShowPauseAD();
        Assert.Equal("Lbl_RemoveAds Btn_No Btn_Yes", dialog.title + " " + dialog.negativeButton + " " + dialog.positiveButton);
        Assert.Equal(ads.LastShowHideADBillingDay.ToString(), PlayerPrefs.GetString("LastShowHideADBillingDay", "0"));
        dialog.OnNegativeButtonClick();
        ads.ShowPauseAD();
        ads.IsBuyHideADBilling = true;
        ads.ShowPauseAD();
        // Exactly two pause ads must show over the three calls, and the dialog must not come back
        // on the later calls.
        Assert.Equal(2, Count("Ad shown: pause"));
        Assert.False(dialog.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(9, true)]
    [InlineData(10009, true)]
    [InlineData(8, false)]
    public void YesBuysWhenPaidForId9(int paidId, bool bought)
    {
        RiseSdk.Instance.AnswerPaid(paidId);
        ads.ShowPauseAD();
        dialog.OnPositiveButtonClick();
        // 0 stays unpaid, 9 buys, 10009 buys as an earlier purchase and shows the message, and 8
        // pays for another id and buys nothing.
        Assert.Equal(bought, ads.IsBuyHideADBilling);
        Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("IsBuyHideADBilling", 0));
        Assert.Equal(paidId > 10000, output.ToString().Contains("Last Time You Payed"));
    }

    [Fact]
    public void NoDisablesYes()
    {
        RiseSdk.Instance.AnswerPaid(9);
        ads.ShowPauseAD();
        dialog.OnNegativeButtonClick();
        // The stub would answer paid for id 9, so a purchase here would mean Yes still acted after
        // No.
        dialog.OnPositiveButtonClick();
        Assert.False(ads.IsBuyHideADBilling);
    }
}
