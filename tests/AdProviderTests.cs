using System.Collections.Generic;
using TordeRel.AdProvider;
using UnityEngine;
using Xunit;

public class AdProviderTests : SceneTest
{
	/// <summary>
	/// Occurrences of text in the log so far.
	/// </summary>
	private int Count(string text) => log.ToString().Split(text).Length - 1;

	[Fact]
	public void SupersonicStartsOncePollsCreditsAndShowsInterstitialsOnlyAfterAvailability()
	{
		GameObject application = new GameObject("Application");
		AdProviderImplementation_Supersonic supersonic = application.AddComponent<AdProviderImplementation_Supersonic>();
		supersonic.appKey = "key";
		supersonic.useOfferwall = true;
		supersonic.useInterstitials = true;
		List<string> rewards = new List<string>();
		AdProvider.OnRewardPlayer = reward => rewards.Add(reward.kind + " " + reward.credits + "/" + reward.totalCredits);
		// Before BridgeConstructorApplication and Init, the offerwall is unavailable and the
		// fullscreen request shows no interstitial.
		Assert.False(supersonic.IsOfferwallAvailable());
		supersonic.ShowFullscreenAd("menu");

		application.AddComponent<BridgeConstructorApplication>();
		// Both the new application and this Init run, yet each SDK part must start exactly once.
		supersonic.Init();
		Assert.Equal(1, Count("Supersonic SDK: offerwall started for app key"));
		Assert.Equal(1, Count("Supersonic SDK: interstitials started"));
		Assert.True(supersonic.IsOfferwallAvailable());
		Assert.Equal(0, Count("Supersonic SDK: showing an interstitial ad"));
		supersonic.ShowFullscreenAd("menu");
		Assert.Equal(1, Count("Supersonic SDK: showing an interstitial ad"));
		supersonic.ShowOfferwall();
		Assert.Equal(1, Count("Supersonic: _OfferwallClosedEvent"));

		Supersonic.Agent.OweCredits(25);
		// No credits after 7 frames, the first after the 8th; across all 832 frames
		// getOfferwallCredits is called only 5 times.
		Frames(7);
		Assert.Empty(rewards);
		Frames(1);
		Supersonic.Agent.OweCredits(5);
		Frames(24);
		Assert.Equal(new[] { "credits 25/25", "credits 5/30" }, rewards);
		Frames(800);
		Assert.Equal(5, Count("Supersonic: getOfferwallCredits"));

		Supersonic.Agent.OweCredits(7);
		// Two resumes log twice but poll only once more, 5 to 6; the total is 25 + 5 + 7 = 37.
		Engine.Broadcast("OnApplicationPause", true);
		Engine.Broadcast("OnApplicationPause", false);
		Engine.Broadcast("OnApplicationPause", false);
		Assert.Equal(1, Count("Supersonic SDK: paused"));
		Assert.Equal(2, Count("Supersonic SDK: resumed"));
		Assert.Equal(6, Count("Supersonic: getOfferwallCredits"));
		Assert.Equal("credits 7/37", rewards[2]);
		// The handler is static, so it is cleared for the other tests.
		AdProvider.OnRewardPlayer = null;
	}

	[Fact]
	public void OguryTellsTheGameThatTheFullscreenAdIsNotAvailable()
	{
		GameObject application = new GameObject("Application");
		AdProviderImplementation_Ogury ogury = application.AddComponent<AdProviderImplementation_Ogury>();
		string notAvailable = null;
		AdProvider.OnFullscreenAdNotAvailable = location => notAvailable = location;

		application.AddComponent<BridgeConstructorApplication>();
		// Adding the application alone initializes it, without an Init call.
		Assert.Contains("Presage SDK: initialized", log.ToString());
		ogury.ShowFullscreenAd("pause-menu");
		Assert.Equal("pause-menu", notAvailable);
		AdProvider.OnFullscreenAdNotAvailable = null;
	}
}
