// Stand-in for Google Mobile Ads (GoogleMobileAds, GoogleMobileAds.Api): only the members that src/
// calls. No ad network is reachable here: every load fails with a message that says so, nothing is
// ever loaded, and Show shows nothing.
using System;

namespace GoogleMobileAds
{
	public static class MobileAds
	{
		public const string NoNetwork = "No ad network can be reached from here.";
		public const string NoAdUnit = "The request has no ad unit id.";

		internal static Api.AdFailedToLoadEventArgs Fail(string adUnitId) =>
			new Api.AdFailedToLoadEventArgs { Message = string.IsNullOrEmpty(adUnitId) ? NoAdUnit : NoNetwork };
	}
}

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public enum Gender { Unknown, Male, Female }

	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		/// <summary>
		/// Fails at once, inside LoadAd, and never raises OnAdLoaded; the real SDK reports the load
		/// result later through these events.
		/// </summary>
		public void LoadAd(AdRequest request) => OnAdFailedToLoad?.Invoke(this, MobileAds.Fail(adUnitId));
		public void Show() { }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => OnAdFailedToLoad?.Invoke(this, MobileAds.Fail(adUnitId));
		/// <summary>
		/// Fixed to false in this stub, so callers that check it never reach Show, which does
		/// nothing here.
		/// </summary>
		public bool IsLoaded() => false;
		public void Show() { }
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) => OnAdFailedToLoad?.Invoke(this, MobileAds.Fail(adUnitId));
		public bool IsLoaded() => false;
		public void Show() { }
	}
}
