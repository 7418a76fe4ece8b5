/*
 * Wraps the Google Mobile Ads plugin in a singleton that survives scene loads and loads and shows
 * a smart banner, an interstitial and a rewarded video. Start hooks the rewarded-video events and
 * at once requests an interstitial; other scripts call ShowBigBanner later, which shows it only if
 * loading has finished. Every request is built by createAdRequest, and every callback just prints
 * a decoded message. Each Request method must run before its matching Show method, since the show
 * side reads the object the request created.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	/// <summary>
	/// Set in Awake for the first ShowAdmob to wake, or by the Instance getter; any later copy
	/// destroys itself in Awake.
	/// </summary>
	private static ShowAdmob mInstance = null;
	public RewardBasedVideoAd rewardBasedVideo;

	private string banerUnitId;
	public string interUnitId;

	/// <summary>
	/// Falls back to FindObjectOfType while mInstance is still null, then keeps the result.
	/// </summary>
	public static ShowAdmob Instance
	{
		get
		{
			if(mInstance == null) {
				mInstance = FindObjectOfType<ShowAdmob>();
			}
			return mInstance;
		}
	}

	void Awake() {
		// A second ShowAdmob, such as one placed in a scene loaded later, is destroyed so only the
		// first one's ads and handlers remain; DontDestroyOnLoad carries that first one across
		// scene loads.
		if(mInstance) {
			Destroy(gameObject);
		} else {
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}


	// Use this for initialization
	void Start ()
	{
		// rewardBasedVideo is assigned only here, so RequestRewardBasedVideo and
		// ShowRewardBasedVideo depend on Start having run.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// RewardBasedVideoAd is a singleton, so handlers should only be registered once.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		// Requesting at start-up gives the interstitial time to load before ShowBigBanner is first
		// called.
		RequestShowBigBanner ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void RequestShowSmallBanner(){
		string adUnitId = EncryptManager.getInstance().decode("PQo9dgA8KwUgdwAnPQAxcRMmOgE8bBMsKxEgegY3PQAxexc6MQ==");

		// Each call creates a new top smart banner and replaces the field; handlers are attached
		// before LoadAd so the load result is reported.
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		bannerView.LoadAd (createAdRequest ());
	}

	public void RequestShowBigBanner(){
		string adUnitIdInter = EncryptManager.getInstance().decode("PQo9dgA8KwUgdwAnPQAxehw8MRY9Zxs8PQUibBMsKxEgegY3PQAxexc6MQ==");

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (adUnitIdInter);
		// A new InterstitialAd replaces the field on every call, and ShowBigBanner reads whichever
		// one was created last.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		interstitial.LoadAd (createAdRequest ());
	}

	private AdRequest createAdRequest()
	{
		// Builds the request shared by all three ad types: it marks the simulator and one more
		// device as test devices, adds a keyword and an extra, and sets gender, birthday and the
		// child-directed flag to false.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice(EncryptManager.getInstance ().decode("RHVcAGZdQnNWChMqNwArdWJZRndaBmRfTH0vcREsMQI="))  // My test device.
			.AddKeyword(EncryptManager.getInstance().decode("EyUDVg=="))
			.SetGender(Gender.Male)                  
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra(EncryptManager.getInstance().decode("FysCXCA3FiM="), EncryptManager.getInstance().decode("TQZdAxQu"))
			.Build();
	}

	public void RequestRewardBasedVideo ()
	{
		string adUnitReward = EncryptManager.getInstance().decode("PQo9dgA8KwUgdwAnPQAxYRc/NRYqbBApJwEqbAQhMAEhbBMsKxEgegY3PQAxexc6MQ==");
		// The ad unit is passed with each load because the rewarded-video object is shared rather
		// than tied to one unit.
		rewardBasedVideo.LoadAd(createAdRequest(), adUnitReward);
	}		

	public void ShowBigBanner(){
		// IsLoaded stays false until the plugin finishes loading, so a call made too early only
		// prints a message; it shows nothing and requests no new ad.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			MonoBehaviour.print(EncryptManager.getInstance().decode("PSoaViAbAC0aWjMEVC0dEzwHAGQcVjMMDWQXViZG"));
		}
	}

	public void ShowSmallBanner(){
		// Relies on RequestShowSmallBanner having created bannerView.
		bannerView.Show ();
	}

	public void ShowRewardBasedVideo(){
		if (rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.Show();
		} else {
			MonoBehaviour.print(EncryptManager.getInstance().decode("JiEZUiAMVCYPQDcMVDIHVzcHVCUKEzsbVCoBR3IaESUKSnIRETBA"));
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NNSAiXDMMESBOViQNGjBOQTcLES0YVjZG"));
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// The plugin's failure reason in args.Message is appended to the decoded text.
		print(EncryptManager.getInstance().decode("PCUAVz4NMiUHXzcMICs8VjENHTILcjZIETILXSZIBiENVjseESBORDscHGQDViEbFSMLCXI=") + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NNSAhQzcGESBOViQNGjBOQTcLES0YVjY="));
	}

	void HandleAdClosing (object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NNSAtXz0bHSoJEzceESoaEyANFyEHRTcM"));
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NNSAtXz0bESBOViQNGjBOQTcLES0YVjY="));
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NNSAiVjQcNTQeXzsLFTAHXDxIETILXSZIBiENVjseESA="));
	}
	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NPSoaViAbAC0aWjMEOCsPVzcMVCEYVjwcVDYLUDcBAiEKHQ=="));
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NPSoaViAbAC0aWjMEMiUHXzcMICsiXDMMVCEYVjwcVDYLUDcBAiEKEyUBACxOXjcbByUJVmhI") + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NPSoaViAbAC0aWjMEOzQLXTcMVCEYVjwcVDYLUDcBAiEK"));
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NPSoaViAbAC0aWjMENygBQDsGE2QLRTcGAGQcVjENHTILVw=="));
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NPSoaViAbAC0aWjMENygBQDcMVCEYVjwcVDYLUDcBAiEK"));
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NPSoaViAbAC0aWjMEOCEIRxMYBCgHUDMcHSsAEzceESoaEyANFyEHRTcM"));
	}
	#endregion



	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXB4HFSALV3INAiEAR3IaEScLWiQNEGo="));
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXBQJHSgLVwYHOCsPV3INAiEAR3IaEScLWiQNEGQZWiYAVCkLQCEJEyFUEw==") + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXB0YESoLV3INAiEAR3IaEScLWiQNEA=="));
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXAEcFTYaVjZIETILXSZIBiENVjseESA="));
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXBEEGzcLV3INAiEAR3IaEScLWiQNEA=="));
	}

	/// <summary>
	/// Reads the reward's type and amount from the plugin and only prints them.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;

		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXAANAyUcVzcMVCEYVjwcVDYLUDcBAiEKEzQHBmQ=") + amount.ToString() + EncryptManager.getInstance().decode("VA==") + type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("PCUAVz4NJiEZUiAMNiUdVjY+HSALXB4NEjAvQyIEHScPRzsHGmQLRTcGAGQcVjENHTILVw=="));
	}
	#endregion
}
