// Stand-in for the studio's offerwall button. There is no offerwall here: the game registers its
// gem callback, and the host or a test reports an offerwall reward with ReportReward.
using System;
using UnityEngine;

public class OfferwallButton
{
    static Action<int> s_GemCallback;

    public static void SetGemCallback(Action<int> callback)
    {
        s_GemCallback = callback;
    }

    /// <summary>
    /// Host-facing (not in the original): the offerwall paid gem gems.
    /// </summary>
    public static void ReportReward(int gem)
    {
        Debug.Log("[Offerwall] reward " + gem + " gem");
        if (s_GemCallback != null)
            s_GemCallback(gem);
    }
}
