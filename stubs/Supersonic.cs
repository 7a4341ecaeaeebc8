// Stand-in for the Supersonic ad SDK and its network (offerwall and interstitials): only what
// AdProviderImplementation_Supersonic calls. Not the real SDK: no ad is fetched or shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Supersonic
{
	public static Supersonic Agent { get; } = new Supersonic();

	private bool isOfferwallInitialized;

	private int owedCredits;

	private int totalCredits;

	public event Action OfferwallInitSuccessEvent;

	public event Action<SupersonicError> OfferwallInitFailEvent;

	public event Action OfferwallOpenedEvent;

	public event Action OfferwallClosedEvent;

	public event Action<SupersonicError> OfferwallShowFailEvent;

	public event Action<Dictionary<string, object>> OfferwallAdCreditedEvent;

	public event Action<SupersonicError> GetOfferwallCreditsFailEvent;

	public event Action InterstitialInitSuccessEvent;

	public event Action<SupersonicError> InterstitialInitFailEvent;

	public event Action<bool> InterstitialAvailabilityEvent;

	public void initOfferwall(string appKey, string userId)
	{
		Debug.Log("Supersonic SDK: offerwall started for app " + appKey);
		isOfferwallInitialized = true;
		OfferwallInitSuccessEvent?.Invoke();
	}

	public void initInterstitial(string appKey, string userId)
	{
		Debug.Log("Supersonic SDK: interstitials started for app " + appKey);
		InterstitialInitSuccessEvent?.Invoke();
		InterstitialAvailabilityEvent?.Invoke(true);
	}

	public bool isOfferwallAvailable() => isOfferwallInitialized;

	public void showOfferwall()
	{
		if (!isOfferwallInitialized)
		{
			OfferwallShowFailEvent?.Invoke(new SupersonicError(1, "offerwall not initialized"));
			return;
		}
		OfferwallOpenedEvent?.Invoke();
		OfferwallClosedEvent?.Invoke();
	}

	/// <summary>The network's side: the user finished an offer worth these credits.</summary>
	public void OweCredits(int credits)
	{
		owedCredits += credits;
	}

	/// <summary>Reports the owed credits, if any, and clears them.</summary>
	public void getOfferwallCredits()
	{
		if (owedCredits == 0)
		{
			return;
		}
		totalCredits += owedCredits;
		Dictionary<string, object> credits = new Dictionary<string, object> { { "credits", owedCredits }, { "totalCredits", totalCredits } };
		owedCredits = 0;
		OfferwallAdCreditedEvent?.Invoke(credits);
	}

	public void showInterstitial()
	{
		Debug.Log("Supersonic SDK: showing an interstitial ad");
	}

	public void onPause()
	{
		Debug.Log("Supersonic SDK: paused");
	}

	public void onResume()
	{
		Debug.Log("Supersonic SDK: resumed");
	}
}

public class SupersonicError
{
	private readonly int code;

	private readonly string description;

	public SupersonicError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public override string ToString() => code + ": " + description;
}
