/*
 * Connects the shared ad-provider base to the Supersonic SDK for interstitials and an offerwall.
 * Init runs once and subscribes handlers to the SDK's events, then starts whichever of the
 * offerwall and interstitials the public flags enable, using appKey and _userID. Interstitials are
 * shown only after an availability event has set _wasInterstitialReceived. Offerwall credits reach
 * the game through AdProvider.OnRewardPlayer. They are requested by FirePendingOfferwallEvents,
 * which runs on a timed schedule after the offerwall starts and again when the app resumes from a
 * pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdProviderImplementation_Supersonic : TordeRel.AdProvider.AdProviderImplementationBase
{
	public string appKey;

	public bool useOfferwall;

	public bool useRewardedVideos;

	public bool useInterstitials;

	private bool _isInitialized;

	private string _userID;

	private bool isPaused;

	private bool _wasInterstitialReceived;

	/// <summary>
	/// Unity calls this on pause and resume, and the parameter shadows the field of the same name.
	/// The field records the last pause seen, so credits are fetched once per pause-then-resume
	/// pair. For example, pause(true) sets the field, pause(false) clears it and fetches, and a
	/// second pause(false) fetches nothing.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
		if (_isInitialized)
		{
			if (isPaused)
			{
				Supersonic.Agent.onPause();
			}
			else
			{
				Supersonic.Agent.onResume();
			}
			if (this.isPaused && !isPaused)
			{
				this.isPaused = false;
				FirePendingOfferwallEvents();
			}
			else if (!this.isPaused)
			{
				if (isPaused)
				{
					this.isPaused = true;
				}
			}
		}
	}

	private void _GetOfferwallCreditsFailEvent(SupersonicError error)
	{
		Debug.Log("Supersonic: _GetOfferwallCreditsFailEvent: " + error.ToString());
	}

	private void _OfferwallAdCreditedEvent(Dictionary<string, object> dict)
	{
		// A missing key throws KeyNotFoundException, and a value Convert cannot turn into an int
		// throws as well.
		int credits = Convert.ToInt32(dict["credits"]);
		int totalCredits = Convert.ToInt32(dict["totalCredits"]);
		Debug.Log("Supersonic: OfferwallAdCreditedEvent, current credits = " + credits + " totalCredits = " + totalCredits);
		// The reward is skipped when no listener is attached.
		if (TordeRel.AdProvider.AdProvider.OnRewardPlayer != null)
		{
			TordeRel.AdProvider.AdProvider.OnRewardPlayer(new TordeRel.AdProvider.PlayerReward("credits", credits, totalCredits));
		}
	}

	private void _OfferwallShowFailEvent(SupersonicError error)
	{
		Debug.Log("Supersonic: _OfferwallShowFailEvent: " + error.ToString());
	}

	private void _OfferwallOpenedEvent()
	{
		Debug.Log("Supersonic: _OfferwallOpenedEvent");
	}

	private void _OfferwallInitFailEvent(SupersonicError error)
	{
		Debug.Log("Supersonic: _OfferwallInitFailEvent: " + error.ToString());
	}

	private void _OfferwallClosedEvent()
	{
		Debug.Log("Supersonic: _OfferwallClosedEvent");
	}

	private void _OfferwallInitSuccessEvent()
	{
		Debug.Log("Supersonic: _OfferwallInitSuccessEvent");
		// Credit polling starts only once the offerwall has initialized.
		StartCoroutine(PollOfferwallCredits());
	}

	public override void Init()
	{
		Debug.Log("Supersonic: Init Ad Provider Supersonic");
		// The guard keeps repeated Init calls from subscribing the handlers again, which would
		// make each SDK event, rewards included, arrive twice.
		if (!_isInitialized)
		{
			_isInitialized = true;
			InitBase();
		}
	}

	/// <summary>
	/// Attaches each handler to the SDK's matching event, then starts the SDK: the offerwall and the
	/// interstitials where they are used.
	/// </summary>
	private void InitBase()
	{
		Supersonic.Agent.OfferwallInitSuccessEvent += _OfferwallInitSuccessEvent;
		Supersonic.Agent.OfferwallInitFailEvent += _OfferwallInitFailEvent;
		Supersonic.Agent.OfferwallOpenedEvent += _OfferwallOpenedEvent;
		Supersonic.Agent.OfferwallClosedEvent += _OfferwallClosedEvent;
		Supersonic.Agent.OfferwallShowFailEvent += _OfferwallShowFailEvent;
		Supersonic.Agent.OfferwallAdCreditedEvent += _OfferwallAdCreditedEvent;
		Supersonic.Agent.GetOfferwallCreditsFailEvent += _GetOfferwallCreditsFailEvent;
		Supersonic.Agent.InterstitialInitSuccessEvent += _InterstitialInitSuccessEvent;
		Supersonic.Agent.InterstitialInitFailEvent += _InterstitialInitFailEvent;
		Supersonic.Agent.InterstitialAvailabilityEvent += _InterstitialAvailabilityEvent;
		if (useOfferwall)
		{
			Supersonic.Agent.initOfferwall(appKey, _userID);
		}
		if (useInterstitials)
		{
			Supersonic.Agent.initInterstitial(appKey, _userID);
		}
	}

	public override void DeInit()
	{
		// The handlers stay subscribed, but ShowOfferwall, IsOfferwallAvailable and credit
		// requests stop calling the SDK while the flag is false.
		if (_isInitialized)
		{
			_isInitialized = false;
		}
	}

	private void _InterstitialInitFailEvent(SupersonicError error)
	{
		Debug.Log("Supersonic:_InterstitialInitFailEvent: " + error);
	}

	private void _InterstitialInitSuccessEvent()
	{
		Debug.Log("Supersonic:_InterstitialInitSuccessEvent");
	}

	private void _InterstitialAvailabilityEvent(bool isAvailable)
	{
		Debug.Log("Supersonic: _InterstitialAvailabilityEvent");
		// The flag is set whatever isAvailable reports, and nothing in this class clears it.
		_wasInterstitialReceived = true;
	}

	private void _ShowInterstitial(string location)
	{
		// Before the first availability event, a show request is dropped without any callback.
		if (_wasInterstitialReceived)
		{
			Supersonic.Agent.showInterstitial();
		}
	}

	protected override void _ShowFullscreenAd(string internalLocationID)
	{
		_ShowInterstitial(internalLocationID);
	}

	protected override bool _HasCachedFullscreenAd(string internalLocationID)
	{
		// No local cache is kept, so the base never sees a cached ad from this provider.
		return false;
	}

	protected override void _CacheFullscreenAd(string internalLocationID)
	{
	}

	public override TordeRel.AdProvider.AdProviderImplementationFeatures GetSupportedFeatures()
	{
		TordeRel.AdProvider.AdProviderImplementationFeatures result = new TordeRel.AdProvider.AdProviderImplementationFeatures();
		result.supportsFullscreenAds = true;
		result.supportsOfferwall = true;
		return result;
	}

	public override void ReportIAPState(TordeRel.AdProvider.AdProvider.InAppPurchase iap, TordeRel.AdProvider.AdProvider.InAppPurchaseState state)
	{
	}

	public override bool HasCachedMoreApps()
	{
		return false;
	}

	public override void CacheMoreApps()
	{
	}

	public override void ShowMoreApps()
	{
	}

	public override void CacheBanner(TordeRel.AdProvider.BannerPlacement placement)
	{
	}

	public override void ShowBanner()
	{
	}

	public override void HideBanner()
	{
	}

	public override void RefreshBanner()
	{
	}

	public override void ShowOfferwall()
	{
		if (_isInitialized)
		{
			Debug.Log("Supersonic: ShowOfferwall");
			Supersonic.Agent.showOfferwall();
		}
	}

	public override void FirePendingOfferwallEvents()
	{
		// The base runs first. The SDK answers the credit request through OfferwallAdCreditedEvent
		// or GetOfferwallCreditsFailEvent.
		base.FirePendingOfferwallEvents();
		if (_isInitialized)
		{
			Debug.Log("Supersonic: getOfferwallCredits");
			Supersonic.Agent.getOfferwallCredits();
		}
	}

	public override bool IsOfferwallAvailable()
	{
		if (!_isInitialized)
		{
			return false;
		}
		return Supersonic.Agent.isOfferwallAvailable();
	}

	/// <summary>
	/// Fetches credits at 1, 4, 14, 44 and 104 seconds after the offerwall starts (waits of 1, 3,
	/// 10, 30 and 60), then ends. WaitForSeconds uses scaled time, so a time scale of zero holds
	/// the schedule.
	/// </summary>
	private IEnumerator PollOfferwallCredits()
	{
		yield return new WaitForSeconds(1f);
		FirePendingOfferwallEvents();
		yield return new WaitForSeconds(3f);
		FirePendingOfferwallEvents();
		yield return new WaitForSeconds(10f);
		FirePendingOfferwallEvents();
		yield return new WaitForSeconds(30f);
		FirePendingOfferwallEvents();
		yield return new WaitForSeconds(60f);
		FirePendingOfferwallEvents();
	}
}
