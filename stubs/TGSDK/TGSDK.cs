// Stand-in for the TGSDK ad SDK (namespace Together): a plain replacement of the calls the game
// makes, so its code runs outside the phone. No ad network is reachable here: preloading reports a
// failure and no ad can be shown, unless a test's own call (MakeAdAvailableForTest) has made an ad
// available. Callbacks are reported at once, from inside the call that causes them.
using System;
using System.Collections.Generic;

namespace Together
{
    public class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> InterstitialLoadedCallback;
        public static Action<string> InterstitialVideoLoadedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        /// <summary>
        /// The name the ads served here report as their network.
        /// </summary>
        public const string TestAdName = "TGSDK test ad";

        static List<string> sTestScenes = new List<string>();
        static bool sAdLoaded = false;
        static string sGDPRConsent = "";
        static string sAgeRestricted = "";

        /// <summary>
        /// For tests: from now on the ad network serves a rewarded video for these scene ids (each of
        /// four characters or more, as the SDK's ids are). The next PreloadAd reports them loaded, and
        /// then ShowAd on one of them shows the ad and closes it with the award.
        /// </summary>
        public static void MakeAdAvailableForTest(params string[] sceneIds)
        {
            sTestScenes = new List<string>(sceneIds);
            sAdLoaded = false;
        }

        /// <summary>
        /// For tests: back to no network, as at the start.
        /// </summary>
        public static void MakeAdUnavailableForTest()
        {
            sTestScenes = new List<string>();
            sAdLoaded = false;
        }

        public static void SetDebugModel(bool debug)
        {
        }

        /// <summary>
        /// Setting up needs no network, so it always finishes.
        /// </summary>
        public static void Initialize(string appId)
        {
            if (SDKInitFinishedCallback != null)
            {
                SDKInitFinishedCallback("TGSDK initialized: " + appId);
            }
        }

        public static void TagPayingUser(TGPayingUser user, string currency)
        {
        }

        public static string GetUserGDPRConsentStatus()
        {
            return sGDPRConsent;
        }

        public static void SetUserGDPRConsentStatus(string status)
        {
            sGDPRConsent = status;
        }

        public static string GetIsAgeRestrictedUser()
        {
            return sAgeRestricted;
        }

        public static void SetIsAgeRestrictedUser(string status)
        {
            sAgeRestricted = status;
        }

        /// <summary>
        /// No banner is shown here; the layout is not kept.
        /// </summary>
        public static void SetBannerConfig(string scene, string type, float x, float y, float width, float height, int interval)
        {
        }

        /// <summary>
        /// Without a network: PreloadAdFailedCallback. With an ad made available for a test:
        /// PreloadAdSuccessCallback with the scene ids joined by commas, then AwardVideoLoadedCallback.
        /// </summary>
        public static void PreloadAd()
        {
            if (sTestScenes.Count == 0)
            {
                sAdLoaded = false;
                if (PreloadAdFailedCallback != null)
                {
                    PreloadAdFailedCallback("network unreachable");
                }
                return;
            }
            sAdLoaded = true;
            string scenes = string.Join(",", sTestScenes.ToArray());
            if (PreloadAdSuccessCallback != null)
            {
                PreloadAdSuccessCallback(scenes);
            }
            if (AwardVideoLoadedCallback != null)
            {
                AwardVideoLoadedCallback(scenes);
            }
        }

        public static string GetSceneNameById(string sceneId)
        {
            return sceneId;
        }

        /// <summary>
        /// True only for a scene of the ad a test made available, once it has been preloaded.
        /// </summary>
        public static bool CouldShowAd(string sceneId)
        {
            return sAdLoaded && sTestScenes.Contains(sceneId);
        }

        /// <summary>
        /// Shows the ad of that scene: AdShowSuccessCallback, then (watched to the end)
        /// AdCloseCallback with the award. With no ad for the scene: AdShowFailedCallback.
        /// </summary>
        public static void ShowAd(string sceneId)
        {
            if (!CouldShowAd(sceneId))
            {
                if (AdShowFailedCallback != null)
                {
                    AdShowFailedCallback(sceneId, "", "no ad loaded");
                }
                return;
            }
            if (AdShowSuccessCallback != null)
            {
                AdShowSuccessCallback(sceneId, TestAdName);
            }
            if (AdCloseCallback != null)
            {
                AdCloseCallback(sceneId, TestAdName, true);
            }
        }

        /// <summary>
        /// The SDK's test view lists the ads and gives no award; nothing is shown here.
        /// </summary>
        public static void ShowTestView(string sceneId)
        {
        }

        public static void CloseBanner(string sceneId)
        {
        }
    }
}
