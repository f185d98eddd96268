// Stand-in for the Google Mobile Ads SDK: no network and no screen, so a load succeeds at once
// and a shown ad is logged through Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Male }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public readonly List<string> TestDevices = new(), Keywords = new();
        public readonly Dictionary<string, string> Extras = new();
        public Gender? Gender;
        public DateTime? Birthday;
        public bool? ChildDirected;

        public override string ToString() =>
            $"keywords: {string.Join(", ", Keywords)}; extras: {string.Join(", ", Extras)}; test devices: {string.Join(", ", TestDevices)}";

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
            public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.ChildDirected = tag; return this; }
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() => request;
        }
    }

    // What banners and interstitials share; no load fails, no ad is clicked.
    public abstract class Ad
    {
        protected readonly string adUnitId;
        protected AdRequest request;

        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

#pragma warning disable CS0067
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
#pragma warning restore CS0067

        public void LoadAd(AdRequest request)
        {
            this.request = request;
            // Raises AdLoaded at once inside LoadAd, where the real SDK loads over the network and
            // reports later; AdFailedToLoad is never raised here.
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => Debug.Log($"{adUnitId} destroyed");

        protected void RaiseShown()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { this.position = position; }

        public void Show() => Debug.Log($"Banner {adUnitId} shown at the {position} ({request})");

        public void Hide() => Debug.Log($"Banner {adUnitId} hidden");
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        // A loaded ad shows once, and closes at once.
        public void Show()
        {
            if (request == null) return;
            Debug.Log($"Interstitial {adUnitId} shown ({request})");
            request = null;
            // Opened, closing and closed all fire inside Show, where the real interstitial stays
            // on screen until the user dismisses it.
            RaiseShown();
        }
    }
}
