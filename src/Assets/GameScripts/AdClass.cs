/*
 * Runs banner and rewarded-video advertising through three small state machines, which Update
 * moves forward one step per call. Init sets up the nend banner and the nend rewarded video. When
 * a Google app id is given, it also sets up the Google rewarded video, whose callbacks write back
 * into the same state fields. The bottom banner tries nend first and falls back to a Google
 * banner, a separate Google top banner has its own machine, and the video flow tries nend before
 * Google. Callers start a flow with StartAd, BannerStart or TopBannerStart, poll IsStopAd and
 * IsAdSuccess, and end banners with BannerStop; when free is false every flow is skipped.
 */
using UnityEngine;

using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using NendUnityPlugin.AD.Video;

using GoogleMobileAds.Api;

using admob = GoogleMobileAds.Api;

//////////////////////////////////////////////////
//広告クラス
//////////////////////////////////////////////////
public class AdClass
{
    //インタースティシャル
    private NendAdBanner m_nendBanner;
    /// <summary>
    /// Stays null if creating the nend video throws in Init; state 50 then sends the flow straight
    /// to Google.
    /// </summary>
    private NendAdRewardedVideo m_InterstitialVideoAd;
    private bool m_FREE = true;
    /// <summary>
    /// Starts true so IsStopAd reports a finished flow before any StartAd; StartAd clears it and
    /// StopAd sets it again.
    /// </summary>
    private bool m_interStop = true;
    /// <summary>
    /// True only after a rewarded callback from either network; StartAd and a Google load failure
    /// reset it to false.
    /// </summary>
    public bool IsAdSuccess() { return m_adSuccess; }
    /// <summary>
    /// Shared by both banner machines: one BannerStop ends the bottom and the top banner alike, and
    /// either start method clears it for both.
    /// </summary>
    private bool m_bannerStop = false;
    /// <summary>
    /// Video state: 0 idle, 50 load nend, 51 wait for the load, 52 nend showing, 200 request
    /// Google, 201 Google pending, 100 then 1 reach StopAd over two Update calls.
    /// </summary>
    private int m_interMove = 0;
    /// <summary>
    /// Bottom banner state: 2 show nend, 3 watch for a nend failure, 4 create the Google bottom
    /// banner, 5 keep it until stopped, 0 idle.
    /// </summary>
    private int m_bannerMove = 0;
    /// <summary>
    /// Top banner state: 1 create the Google top banner, 2 keep it until stopped, 0 idle.
    /// </summary>
    private int m_bannerTopMove = 0;
    private string m_googleBannerId = "";
    /// <summary>
    /// Assigned only together with the Google video instance, so state 200 never calls LoadAd on an
    /// instance that was not set up.
    /// </summary>
    private string m_googleInternalId = "";
    private GameObject m_endBtn;
    private bool m_amazonFlag = false;
    private bool m_adSuccess = false;
    /// <summary>
    /// Set true when the nend banner is shown and false by the nend failure event; state 3 reads
    /// it.
    /// </summary>
    private bool m_nendBannerSuccess = false;
    private BannerView m_googleBannerBottomView;
    private BannerView m_googleBannerTopView;
    //動画
    private RewardBasedVideoAd m_googleRewardBasedVideo;
    //外部呼び出し関数
    public void Init(bool free,string amazonKey,  string NendMovieSpotId, string NendMovieApiKey, string NendFullSpotId, string NendFullApiKey,bool debug,bool amazonFlag,
        string googleApiId, string googleBannerId, string googleInternalId)
    {
        m_amazonFlag = amazonFlag;
        m_amazonFlag = false;

        m_FREE = free;

        // Init needs scene objects named AdCanvas (with a child AdEndButton) and NendBannerObject
        // carrying a NendAdBanner; GameObject.Find returns null otherwise and the following line
        // throws.
        GameObject adCanvas = GameObject.Find("AdCanvas");
        m_endBtn = adCanvas.transform.Find("AdEndButton").gameObject;
        m_endBtn.SetActive(false);

        if (googleApiId != "") {
            m_googleBannerId = googleBannerId;
            m_googleInternalId = googleInternalId;
            MobileAds.Initialize(googleApiId);
            this.m_googleRewardBasedVideo = RewardBasedVideoAd.Instance;
            m_googleRewardBasedVideo.OnAdLoaded += this.GoogleHandleRewardBasedVideoLoad;
            m_googleRewardBasedVideo.OnAdFailedToLoad += this.GoogleHandleRewardBasedVideoFailedToLoad;
            m_googleRewardBasedVideo.OnAdRewarded += this.GoogleHandleRewardBasedVideoRewarded;
            m_googleRewardBasedVideo.OnAdClosed += this.GoogleHandleRewardBasedVideoClosed;
        }

        // The Google setup above runs on every Init call, but the nend setup below runs only on
        // the first, because m_nendBanner is assigned there.
        if (m_nendBanner != null) { return; } //nend

        //バナー初期化
        m_nendBanner = GameObject.Find("NendBannerObject").GetComponent<NendAdBanner>();
        m_nendBanner.AdFailedToReceive += OnFailToReceiveBannerNendAd;
        m_nendBanner.AdReceived += OnReceiveBannerNendAd;
        m_nendBanner.Hide();


        //動画
        try
        {

            // If this throws, the empty catch leaves m_InterstitialVideoAd null and Update routes
            // the flow to Google.
            m_InterstitialVideoAd = NendAdRewardedVideo.NewVideoAd(NendMovieSpotId, NendMovieApiKey);
            m_InterstitialVideoAd.AdFailedToLoad +=
            delegate (NendAdVideo instance, int errorCode)
            {
                // A nend load or play failure hands the flow to the Google step in Update.
                m_interMove = 200;
            };
            m_InterstitialVideoAd.AdFailedToPlay +=
            delegate (NendAdVideo instance)
            {
                m_interMove = 200;
            };
            m_InterstitialVideoAd.AdClosed +=
            delegate (NendAdVideo instance) {
                // Ends the flow only if no reward already did; after Rewarded, StopAd has reset
                // the state to 0.
                if (m_interMove == 52)
                {
                    StopAd();
                }
            };

            m_InterstitialVideoAd.Rewarded +=
            delegate (NendAdVideo instance, NendAdRewardedItem rewardedItem) {
                m_adSuccess = true;
                StopAd();
            };

        }
        catch (System.Exception) { }

    }
    /// <summary>
    /// Loads are only requested from state 200, so the video is shown as soon as it arrives.
    /// </summary>
    public void GoogleHandleRewardBasedVideoLoad(object sender, System.EventArgs args) {
        //表示する
        m_googleRewardBasedVideo.Show();
    }
    public void GoogleHandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        // args is null when Update calls this directly because no Google unit id is set.
        Debug.Log("GoogleAdsFailed:" + (args != null ? args.Message : ""));
        //amazonだったら100へ
        if(m_amazonFlag == true) {
            m_interMove = 100;
            return;
        }
        m_adSuccess = false;
        StopAd();
    }
    public void GoogleHandleRewardBasedVideoClosed(object sender, System.EventArgs args) {
        // Closing without a reward ends the flow as unsuccessful; after a reward the state is
        // already 0, so this does nothing.
        if(m_interMove == 201) {
            StopAd();
        }
    }
    public void GoogleHandleRewardBasedVideoRewarded(object sender, Reward args) {
        //広告成功
        m_adSuccess = true;
        StopAd();
    }
    //ブログパーツ用文字列
    public string GetDebugString() { return ""; }
    //ブログパーツ用ID
    public void SetHtmlId(string id) { }

    public void TopBannerStart()
    {
        if (m_FREE == false) { return; }
        // Ignored unless the top machine is idle, so repeated calls don't create a second top
        // banner.
        if (m_bannerTopMove != 0) { return; }
        m_bannerStop = false;
        m_bannerTopMove = 1;
    }
    public void BannerStart()
    {
        if (m_FREE == false) { return; }
        // Starts at state 2 and is ignored unless the bottom machine is idle.
        if (m_bannerMove != 0) { return; }
        m_bannerStop = false;
        m_bannerMove = 2;
    }
    public void BannerStop()
    {
        // Only sets the flag; views are hidden or destroyed on a later Update, in a state that
        // checks it.
        m_bannerStop  = true;
    }

    public void StartAd()
    {
        if (m_FREE == false) { return; }
        m_adSuccess = false;
        m_interStop = false;
        //テスト amazonから出力
        if (m_amazonFlag)
        {
            m_interMove = 100;
            return;
        }
        m_interMove = 50;
    }
    public bool IsStopAd()
    {
        // With ads off the flow counts as already finished, so callers never wait on it.
        if (m_FREE == false) { return true; }
        return m_interStop; 
    }
    public void StopAd()
    {
        m_interStop  = true;
        // Returning to 0 also disarms both closed handlers, which act only in states 52 and 201.
        m_interMove = 0;
    }

    public void OnScreenSizeChanged()
    {
    }
    public void OnFailToReceiveBannerNendAd(System.Object sender, NendAdErrorEventArgs args)
    {
        m_nendBannerSuccess = false;
    }
    public void OnReceiveBannerNendAd(System.Object sender, System.EventArgs args)
    {
        m_nendBannerSuccess = true;
    }
    private AdRequest GetAdRequest()
    {
        return new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();
    }
    public void Update()
    {
        // AdClass is a plain class, so these machines move only when its owner calls Update.
        if (m_FREE == false) { return; } //nend
        switch (m_bannerMove) {
            case 0:
                break;
            case 1:
                m_bannerMove++; //追加
                break;
            case 2: //バナー表示
                if (m_bannerStop == true) { m_bannerMove = 0; break; } //停止したら破棄
                // Assumed good until the nend failure event clears it, so state 3 keeps the nend
                // banner up instead of falling back at once.
                m_nendBannerSuccess = true;
                //nendバナー表示
                m_nendBanner.Show();
                //google時に必要
                m_bannerMove++;
                break;
            case 3: //バナー成功チェック

                //停止されていたら消して終了
                if (m_bannerStop == true) {
                    m_nendBanner.Hide();
                    m_bannerMove = 0;
                    break;
                }
                //成功してたら終了
                if (m_nendBannerSuccess == false) {
                    m_nendBanner.Hide();
                    m_bannerMove++;
                }
                break;
            case 4:
                //googleバナー表示
                if (m_googleBannerId != "") {
                    Debug.Log("Google AD Start");
                    m_googleBannerBottomView = new BannerView(m_googleBannerId, AdSize.Banner, AdPosition.Bottom);
                    var request = GetAdRequest();
                    m_googleBannerBottomView.LoadAd(request);
                    m_bannerMove++;
                } else {
                    // Without a Google id the bottom machine goes idle with the nend banner
                    // already hidden.
                    m_bannerMove = 0;
                }
                break;
            case 5:
                //google時に必要
                if (m_bannerStop == true) {
                    m_googleBannerBottomView.Destroy();
                    // Cleared so that a later BannerStart builds a fresh view.
                    m_googleBannerBottomView = null;
                    m_bannerMove = 0;
                }
                break;
            default:
                break;
        }

        switch(m_bannerTopMove) {
            case 0:
                break;
            case 1:
                if (m_googleBannerId != "") {
                    m_googleBannerTopView = new BannerView(m_googleBannerId, AdSize.Banner, AdPosition.Top);
                    var request = GetAdRequest();
                    m_googleBannerTopView.LoadAd(request);
                    m_bannerTopMove++;
                } else {
                    m_bannerTopMove = 0;
                }
                break;
            case 2:
                //google時に必要
                if (m_bannerStop == true) {
                    m_googleBannerTopView.Destroy();
                    m_googleBannerTopView = null;
                    m_bannerTopMove = 0;
                }
                break;
            default:
                break;
        }

        switch (m_interMove) {
            case 0:
                break;
            case 1:
                StopAd();
                break;
            case 50:
                //インタースティシャル広告表示(nend)
                if (m_InterstitialVideoAd == null) { m_interMove = 200; break; } //作れなかったらgoogleへ
                m_InterstitialVideoAd.Load();
                m_interMove = 51;
                break;
            case 51:
                // Polls until loaded; a failed load leaves this state through the AdFailedToLoad
                // handler, which sets 200.
                if (m_InterstitialVideoAd.IsLoaded() == false) { break; }
                // Moves to 52 before Show so the AdClosed handler recognizes this video.
                m_interMove++;
                //動画表示
                m_InterstitialVideoAd.Show();
                break;
            case 100:
                // The flow ends on the next call, through case 1.
                m_interMove = 1;
                break;
            case 200:
                {
                    if(m_googleInternalId != "") {
                        AdRequest request = GetAdRequest();
                        // Set before LoadAd so the closed handler sees 201 when the video is
                        // dismissed.
                        m_interMove = 201;
                        m_googleRewardBasedVideo.LoadAd(request, m_googleInternalId);
                    } else {
                        GoogleHandleRewardBasedVideoFailedToLoad(null, null);
                    }
                    break;
                }
            default:
                break;
        }
    }
}
