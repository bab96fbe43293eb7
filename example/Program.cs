/*
 * Builds a small scene by hand and takes the ad helper through one game: two level passes one ad
 * interval apart, a dialog answer, a pause, and a revive, printing each result to the console.
 */
using System;
using Assets.Scripts.LorleNex;
using UnityEngine;

public static class Program
{
    public static ADHelper BuildScene()
    {
        UIManagerOz ui = new GameObject().AddComponent<UIManagerOz>();
        ui.inGameVC = new GameObject().AddComponent<UIInGameViewControllerOz>();
        ui.inGameVC.resurrectMenu2 = new GameObject().AddComponent<UIResurrectMenuOz>();
        ui.confirmDialog = new GameObject().AddComponent<UIConfirmDialogOz>();
        // The confirm dialog starts hidden, and only ShowConfirmDialog makes it visible again.
        ui.confirmDialog.gameObject.SetActive(false);
        ADHelper ads = new GameObject().AddComponent<ADHelper>();
        // Main advances time by exactly this interval between its two pass-level calls, and the
        // tests set the rate to 0 to make the revive check fail.
        ads.ShowADInterval = 3;
        ads.ShowReviveADRate = 1;
        return ads;
    }

    public static void Main()
    {
        ADHelper ads = BuildScene();
        UIConfirmDialogOz dialog = UIManagerOz.SharedInstance.confirmDialog;
        GameObject menu = UIManagerOz.SharedInstance.inGameVC.resurrectMenu2.gameObject;
        Console.WriteLine("Second ADHelper: " + (bool)new GameObject().AddComponent<ADHelper>());
        ads.StartGame();
        ads.ShowPassLevelAD();
        Time.Advance(3);
        ads.ShowPassLevelAD();
        Console.WriteLine(dialog.title + " " + dialog.negativeButton + " " + dialog.positiveButton + ": Yes");
        dialog.OnPositiveButtonClick();
        ads.ShowPauseAD();
        Console.WriteLine("Bought: " + ads.IsBuyHideADBilling + ", revive ad: " + ads.CanShowReviveAD());
        ads.ShowReviveAD();
        Time.Advance(5);
        Console.WriteLine("Menu open after 5 s: " + menu.activeSelf);
    }
}
