/*
 * What an ad implementation's GetSupportedFeatures reports it can do.
 */
namespace TordeRel.AdProvider
{
	public class AdProviderImplementationFeatures
	{
		public bool supportsFullscreenAds;

		public bool supportsOfferwall;
	}
}
