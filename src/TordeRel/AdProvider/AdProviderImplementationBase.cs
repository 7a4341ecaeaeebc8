using UnityEngine;

namespace TordeRel.AdProvider
{
	/// <summary>
	/// An ad network's implementation: the game reaches it through these members once the start has
	/// called Init.
	/// </summary>
	public abstract class AdProviderImplementationBase : MonoBehaviour
	{
		private string lastFullscreenAdLocationID;

		public abstract void Init();

		public abstract void DeInit();

		public abstract AdProviderImplementationFeatures GetSupportedFeatures();

		public abstract void ReportIAPState(AdProvider.InAppPurchase iap, AdProvider.InAppPurchaseState state);

		public void CacheFullscreenAd(string locationID)
		{
			_CacheFullscreenAd(locationID);
		}

		public void ShowFullscreenAd(string locationID)
		{
			lastFullscreenAdLocationID = locationID;
			_ShowFullscreenAd(locationID);
		}

		public bool HasCachedFullscreenAd(string locationID)
		{
			return _HasCachedFullscreenAd(locationID);
		}

		protected abstract void _CacheFullscreenAd(string internalLocationID);

		protected abstract void _ShowFullscreenAd(string internalLocationID);

		protected abstract bool _HasCachedFullscreenAd(string internalLocationID);

		/// <summary>
		/// Tells the game that the fullscreen ad last asked for cannot be shown.
		/// </summary>
		protected void _NotifyLastFullScreenAdNotAvailable()
		{
			if (AdProvider.OnFullscreenAdNotAvailable != null)
			{
				AdProvider.OnFullscreenAdNotAvailable(lastFullscreenAdLocationID);
			}
		}

		public abstract bool HasCachedMoreApps();

		public abstract void CacheMoreApps();

		public abstract void ShowMoreApps();

		public abstract void CacheBanner(BannerPlacement placement);

		public abstract void ShowBanner();

		public abstract void HideBanner();

		public abstract void RefreshBanner();

		public abstract void ShowOfferwall();

		/// <summary>
		/// Delivers the offerwall events that wait; the base holds none.
		/// </summary>
		public virtual void FirePendingOfferwallEvents()
		{
		}

		public virtual bool IsOfferwallAvailable()
		{
			return false;
		}
	}
}
