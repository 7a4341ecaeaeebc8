/// <summary>
/// Connects the shared ad-provider base to the WPresage SDK for fullscreen ads only. Init starts
/// the SDK. A fullscreen show request from the base goes through ShowInterstitial, which asks
/// WPresage to serve an "interstitial" ad and passes this object as the handler. The SDK then
/// reports back through OnAdFound, OnAdNotFound and OnAdClosed. Caching does nothing and the cache
/// check answers false, and banner, more-apps, offerwall and purchase calls are accepted and
/// ignored.
/// </summary>
public class AdProviderImplementation_Ogury : TordeRel.AdProvider.AdProviderImplementationBase, WPresage.IADHandler
{
	private bool _pauseCalled;

	private bool _isInitialized;

	private void _Unpause()
	{
		// Resumes the application only when this object recorded a pause, and clears the flag so a
		// second call does nothing.
		if (_pauseCalled)
		{
			ApplicationPauser.Unpause(true);
			_pauseCalled = false;
		}
	}

	public override void Init()
	{
		UnityEngine.Debug.Log("Ogury: Init Ad Provider Ogury Android");
		_isInitialized = true;
		WPresage.Initialize();
	}

	public override void DeInit()
	{
		// Only the flag is cleared; the SDK is not stopped here.
		if (_isInitialized)
		{
			_isInitialized = false;
		}
	}

	public void OnAdNotFound()
	{
		UnityEngine.Debug.Log("Ogury: onAdNotFound");
		// A failed request is handed to the base as the last fullscreen request finding no ad.
		_NotifyLastFullScreenAdNotAvailable();
	}

	public void OnAdFound()
	{
		UnityEngine.Debug.Log("Ogury: onAdFound");
	}

	public void OnAdClosed()
	{
		UnityEngine.Debug.Log("Ogury: onAdClosed");
	}

	public void ShowInterstitial(string location)
	{
		UnityEngine.Debug.Log("Ogury: ShowInterstitial");
		// The location is not passed on: every call asks for the same placement, and the outcome
		// arrives through this object's IADHandler methods.
		WPresage.AdToServe("interstitial", this);
	}

	public void CacheInterstitial(string location)
	{
	}

	protected override void _CacheFullscreenAd(string internalLocationID)
	{
		CacheInterstitial(internalLocationID);
	}

	protected override void _ShowFullscreenAd(string internalLocationID)
	{
		ShowInterstitial(internalLocationID);
	}

	protected override bool _HasCachedFullscreenAd(string internalLocationID)
	{
		// No ad is held ahead of time, so this stays false even after a cache request.
		return false;
	}

	public override TordeRel.AdProvider.AdProviderImplementationFeatures GetSupportedFeatures()
	{
		TordeRel.AdProvider.AdProviderImplementationFeatures result = new TordeRel.AdProvider.AdProviderImplementationFeatures();
		// Only fullscreen ads are declared; every other feature keeps the default of a new
		// features object.
		result.supportsFullscreenAds = true;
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
	}
}
