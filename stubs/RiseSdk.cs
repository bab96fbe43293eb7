// Stand-in for the ad and billing SDK: ads are console lines; payments answer unpaid.
using System;

public class RiseSdk
{
    public static RiseSdk Instance = new RiseSdk();
    public bool IsRewardAdLoaded = true;
    private int paidId;

    public void ShowAd(string tag)
    {
        Console.WriteLine("Ad shown: " + tag);
    }

    public void ShowRewardAd(int id)
    {
        Console.WriteLine("Reward ad " + id + " loaded: " + IsRewardAdLoaded);
        if (IsRewardAdLoaded) RiseSdkListener.OnRewardAdEvent?.Invoke(true, id);
    }

    // For tests alone: payments then answer paid as this id (10000 + id: bought earlier).
    public void AnswerPaid(int id)
    {
        paidId = id;
    }

    public void Pay(int id)
    {
        Console.WriteLine("Pay " + id + (paidId == 0 ? ": unpaid" : ": paid"));
        RiseSdkListener.OnPaymentEvent?.Invoke(paidId == 0 ? 0 : 1, paidId == 0 ? id : paidId);
    }

    public void Toast(string message)
    {
        Console.WriteLine("Toast: " + message);
    }
}

public static class RiseSdkListener
{
    public static Action<bool, int> OnRewardAdEvent;
    public static Action<int, int> OnPaymentEvent;
}
