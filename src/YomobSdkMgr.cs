/*
 * Wraps the TGSDK ad SDK for the game. Init sets debug mode, registers a callback that runs once
 * setup finishes, and then starts the SDK with AppId. PreloadAd registers the load, show, close
 * and click callbacks, then starts preloading. When an award video finishes loading, bDoneAd is
 * set, and ShowMovieAd refuses to show anything until then. When a rewarded ad closes with an
 * award, its scene id decides whether the player gets a gold award or a relive. Calls should go
 * Init, then PreloadAd, then ShowMovieAd.
 */
using UnityEngine;
using System;
using Together;
using System.Text.RegularExpressions; 


public class YomobSdkMgr : Singleton<YomobSdkMgr>
{
    public YomobSdkMgr() { }

    public const string AppId = "YOUR_TGSDK_APP_ID";

    public const string sceneGoldId = "YOUR_GOLD_SCENE_ID";
    public const string sceneReliveId = "YOUR_RELIVE_SCENE_ID";

    bool bDebug = false;
    /// <summary>
    /// Init resets this to false, and only AwardVideoLoadedCallback sets it to true.
    /// </summary>
    public bool bDoneAd = false;

    /// <summary>
    /// ShowAd uses this array by position, so index 0 is the gold scene and 1 is the relive scene;
    /// any other index throws IndexOutOfRangeException.
    /// </summary>
    private string[] sceneIds = new string[] {
        sceneGoldId, sceneReliveId
    };

   

    /// <summary>
    /// This stays null until PreloadAdSuccessCallback fills it, so ShowTestView or CloseBanner
    /// called earlier throws NullReferenceException.
    /// </summary>
    string[] scenes;
    string[] sceneNames;
    /// <summary>
    /// Nothing shown changes this value, so it always selects the first preloaded scene.
    /// </summary>
    int sceneIndex = 0;

    public void Log(string message)
    {
        Debug.Log("[TGSDK-Unity]  " + message);
    }
    
    public void Init(bool _bDebug)
    {
        bDebug = _bDebug;
        bDoneAd = false;
        #region Init
        TGSDK.SetDebugModel(bDebug);
        TGSDK.SDKInitFinishedCallback = (msg) =>
        {
            TGSDK.TagPayingUser(TGPayingUser.TGMediumPaymentUser, "CNY");
            Log("TGSDK finished : " + msg);


            Debug.Log("TGSDK GetUserGDPRConsentStatus = " + TGSDK.GetUserGDPRConsentStatus());
            // 欧盟政策，通知用户信息上报
            TGSDK.SetUserGDPRConsentStatus("yes");
            Debug.Log("TGSDK GetIsAgeRestrictedUser = " + TGSDK.GetIsAgeRestrictedUser());
            // 未成年人政策，拒绝信息上报
            TGSDK.SetIsAgeRestrictedUser("no");
            // 设置Banner
            float bannerHeight = Screen.height * 0.123f;
            // Height comes from Screen.height, while position and width come from Display.main;
            // with both heights at 1920, bannerHeight is 236.16 and the banners start at y
            // 1683.84, 1447.68 and 1211.52, stacking upward from the bottom.
            TGSDK.SetBannerConfig("banner0", "TGBannerNormal", 0.0f, Display.main.systemHeight - bannerHeight, Display.main.systemWidth, bannerHeight, 30);
            TGSDK.SetBannerConfig("banner1", "TGBannerNormal", 0.0f, Display.main.systemHeight - bannerHeight * 2, Display.main.systemWidth, bannerHeight, 30);
            TGSDK.SetBannerConfig("banner2", "TGBannerNormal", 0.0f, Display.main.systemHeight - bannerHeight * 3, Display.main.systemWidth, bannerHeight, 30);
        };
        TGSDK.Initialize(AppId);
        #endregion
    }

    public void PreloadAd()
    {
        #region Call Back
        // pre load ad success
        TGSDK.PreloadAdSuccessCallback = (msg) =>
        {
            Log("PreloadAdSuccessCallback : " + msg);
            // The message is a comma-separated list of scene ids; IgnoreCase has no effect on a
            // comma pattern.
            scenes = Regex.Split(msg, ",", RegexOptions.IgnoreCase);
            sceneNames = new string[scenes.Length];
            for (int i = 0; i < scenes.Length; i++)
            {
                string scene = scenes[i];
                string name = TGSDK.GetSceneNameById(scene);
                // Substring throws ArgumentOutOfRangeException for any scene id shorter than four
                // characters.
                sceneNames[i] = name + "(" + scene.Substring(0, 4) + ")";
            }
            RefreshSceneId();
        };
        // pre load ad failed
        TGSDK.PreloadAdFailedCallback = (msg) =>
        {
            Log("PreloadAdFailedCallback : " + msg);
        };
        // pre load interstitial load finished
        TGSDK.InterstitialLoadedCallback = (msg) =>
        {
            Log("InterstitialLoadedCallback : " + msg);
        };
        // pre load video load finished
        TGSDK.InterstitialVideoLoadedCallback = (msg) =>
        {
            Log("InterstitialVideoLoadedCallback : " + msg);
        };
        // pre load ad award video finished
        TGSDK.AwardVideoLoadedCallback = (msg) =>
        {
            Log("AwardVideoLoadedCallback : " + msg);
            bDoneAd = true;
        };

        // show ad success
        TGSDK.AdShowSuccessCallback = (scene, name) =>
        {
            Log("AdShow : " + scene + " SuccessCallback : " + name);
        };
        // show ad failed
        TGSDK.AdShowFailedCallback = (scene, name, err) =>
        {
            Log("AdShow : " + scene + " FailedCallback : " + name + ", " + err);
        };
        // close ad
        TGSDK.AdCloseCallback = (scene, name, award) =>
        {
            Log("AdClose : " + scene + " Callback : " + name + " Award : " + award);
            // Closing without an award does nothing beyond the log.
            if (award)
            {
                // Every awarded scene other than the gold one, not just the relive scene, leads to
                // Relive.
                if (scene == sceneGoldId)
                {
                    LocalLogicMgr.instance.OnAwardAd();
                }
                else
                {
                    LocalLogicMgr.instance.Relive();
                }
            }
        };
        // click ad
        TGSDK.AdClickCallback = (scene, name) =>
        {
            Log("AdClick : " + scene + " Callback : " + name);
        };
        #endregion

        // load ad
        TGSDK.PreloadAd();
    }

    void RefreshSceneId() //测试使用,暂时不用
    {
    }

    public void  ShowMovieAd(int index = 0)
    {
        // This check comes before the debug branch, so the test view also needs a loaded award
        // video.
        if (!bDoneAd)
        {
            PromptShow.Show("广告没有加载成功!");
            return;
        }
 
        if (bDebug)
        {
            ShowTestView();
        }
        else
        {
            ShowAd(index);
        }
    }
 
    public void ShowAd(int index = 0)
    {
        string sceneId = sceneIds[index];
        bool couldShowAd = TGSDK.CouldShowAd(sceneId);
        // If the SDK reports the scene is not ready, the player only gets a log line and no
        // prompt.
        if (couldShowAd)
        {
            TGSDK.ShowAd(sceneId);
        }
        else
        {
            Log("Scene " + sceneId + " could not to show");
        }
    }

    public void ShowTestView()
    {
        string id = scenes[sceneIndex];
        TGSDK.ShowTestView(id);
    }

    public void CloseBanner()
    {
        // This passes the first preloaded scene id, not one of the banner names configured in
        // Init.
        string id = scenes[sceneIndex];
        TGSDK.CloseBanner(id);
    }
}
