// Stand-in for the studio's ad service (ZallaDexAds.AdsController). No ad is shown. A rewarded ad
// is reported finished at once through onVideoFinished, the list the Inspector joins to the
// game's handler (RewardPanel.Collect), so the game's own code pays the reward.
using System.Collections.Generic;
using UnityEngine;

namespace ZallaDexAds
{
    public class AdsController : MonoBehaviour
    {
        public static AdsController instance;

        public List<EventDelegate> onVideoFinished = new List<EventDelegate>();

        void Awake()
        {
            instance = this;
        }

        public static void init(string key)
        {
            Debug.Log("[Ads] init " + key);
        }

        public static void BilOsanaShowADS(bool a, bool b, bool c)
        {
            Debug.Log("[Ads] interstitial ad (" + a + ", " + b + ", " + c + "): none shown");
        }

        public void showUnityAd()
        {
            Debug.Log("[Ads] rewarded ad: none shown, reported finished");
            EventDelegate.Execute(onVideoFinished);
        }
    }
}
