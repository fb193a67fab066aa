/*
 * Stand-in for the Polymer ad SDK (PolyBaseApi and the UPSDK callback fields): a plain ad network.
 * Once started, an interstitial and a rewarded video are ready; showing one prints it, uses it up
 * (the next is loaded half a second later) and, on the next frame, calls the callbacks the game
 * registered on UPSDK with the place id: shown and closed for an interstitial, opened, given and
 * closed for a rewarded video, shown for the banner.
 */
using System;
using UnityEngine;

namespace Polymer
{
    public static class UPSDK
    {
        public static Action<bool, string> UPSDKInitFinishedCallback;
        public static Action<string, string> UPInterstitialDidClickCallback, UPInterstitialDidCloseCallback, UPInterstitialDidShowCallback;
        public static Action<string, string> UPBannerDidShowCallback, UPBannerDidClickCallback, UPBannerDidRemoveCallback;
        public static Action<string, string> UPRewardDidOpenCallback, UPRewardDidClickCallback, UPRewardDidCloseCallback, UPRewardDidGivenCallback, UPRewardDidAbandonCallback;
        public static Action<string> UPExitAdDidShowCallback, UPExitAdDidClickCallback, UPExitAdDidClickMoreCallback, UPExitAdOnExitCallback, UPExitAdOnCancelCallback;
    }

    public static class PolyBaseApi
    {
        const float loadTime = 0.5f;
        static bool started;
        static float interstitialAt, rewardAt;

        internal static void Reset()
        {
            started = false;
            interstitialAt = rewardAt = 0;
        }

        public static string initPolyAdSDK(int zone)
        {
            started = true;
            Host.Post(() => UPSDK.UPSDKInitFinishedCallback?.Invoke(true, "ads ready"));
            return "stand-in";
        }

        public static bool isInterstitialReady(string placeId)
        {
            return started && Time.realtime >= interstitialAt;
        }

        public static bool isRewardReady()
        {
            return started && Time.realtime >= rewardAt;
        }

        public static void showIntersitialAd(string placeId)
        {
            if (!isInterstitialReady(placeId)) return;
            Host.Print("[ad] interstitial " + placeId);
            interstitialAt = Time.realtime + loadTime;
            Host.Post(() =>
            {
                UPSDK.UPInterstitialDidShowCallback?.Invoke(placeId, "");
                UPSDK.UPInterstitialDidCloseCallback?.Invoke(placeId, "");
            });
        }

        public static void showRewardAd(string placeId)
        {
            if (!isRewardReady()) return;
            Host.Print("[ad] rewarded video " + placeId);
            rewardAt = Time.realtime + loadTime;
            Host.Post(() =>
            {
                UPSDK.UPRewardDidOpenCallback?.Invoke(placeId, "");
                UPSDK.UPRewardDidGivenCallback?.Invoke(placeId, "");
                UPSDK.UPRewardDidCloseCallback?.Invoke(placeId, "");
            });
        }

        public static void showBannerAdAtBottom(string placeId)
        {
            Host.Print("[ad] banner at bottom " + placeId);
            Host.Post(() => UPSDK.UPBannerDidShowCallback?.Invoke(placeId, ""));
        }
    }
}
