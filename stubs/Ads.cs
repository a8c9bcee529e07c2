// Stand-in for the ad SDKs: Nend (NendUnityPlugin.AD, .AD.Video, .Common) and Google Mobile Ads
// (GoogleMobileAds.Api). No ad network can be reached: every load answers "no ad" through its failure event on a
// later frame (Host.Later), never inside the call. Show/Hide/Destroy are kept as state (IsShown, IsDestroyed).
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable CS0067 // events the SDK has but that never fire here (no ad ever comes)

namespace NendUnityPlugin.Common
{
    public class NendAdErrorEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}

namespace NendUnityPlugin.AD
{
    using NendUnityPlugin.Common;

    public class NendAdBanner : MonoBehaviour
    {
        public event EventHandler AdReceived;
        public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
        public bool IsShown { get; private set; }

        public void Show()
        {
            IsShown = true;
            Host.Later(() => AdFailedToReceive?.Invoke(this, new NendAdErrorEventArgs { Message = "No ad" }));
        }
        public void Hide() => IsShown = false;
    }
}

namespace NendUnityPlugin.AD.Video
{
    public class NendAdRewardedItem { }

    public class NendAdVideo
    {
        public delegate void NendAdVideoCallback(NendAdVideo instance);
        public delegate void NendAdVideoError(NendAdVideo instance, int errorCode);
        public event NendAdVideoError AdFailedToLoad;
        public event NendAdVideoCallback AdFailedToPlay;
        public event NendAdVideoCallback AdClosed;
        public bool IsShown { get; private set; }

        public void Load() => Host.Later(() => AdFailedToLoad?.Invoke(this, 204));
        public bool IsLoaded() => false;
        public void Show() => Host.Later(() => AdFailedToPlay?.Invoke(this));
    }

    public class NendAdRewardedVideo : NendAdVideo
    {
        public delegate void NendAdVideoRewarded(NendAdVideo instance, NendAdRewardedItem rewardedItem);
        public event NendAdVideoRewarded Rewarded;
        public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey) => new NendAdRewardedVideo();
    }
}

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs { }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device ID is ignored in this stub, whereas the Google Mobile Ads builder
            /// registers it as a test device.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, unlike Google Mobile Ads, where this call initializes the
        /// SDK.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class BannerView
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public AdPosition Position { get; }
        public bool IsShown { get; private set; } = true;
        public bool IsDestroyed { get; private set; }

        // every banner made since Host.Reset (the host's view of the screen)
        public static List<BannerView> Made { get; } = new List<BannerView>();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { Position = position; Made.Add(this); }
        public void LoadAd(AdRequest request) => Host.Later(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
        public void Show() => IsShown = true;
        public void Hide() => IsShown = false;
        public void Destroy() { IsDestroyed = true; IsShown = false; }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd s_instance;
        public static RewardBasedVideoAd Instance => s_instance ??= new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request, string adUnitId)
            => Host.Later(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
        /// <summary>
        /// Fixed to false in this stub; the Google Mobile Ads RewardBasedVideoAd reports whether an
        /// ad has finished loading.
        /// </summary>
        public bool IsLoaded() => false;
        public void Show() { }
    }
}
