// Stand-in for Ogury's Presage ad SDK: only what AdProviderImplementation_Ogury calls. It has no ad
// to serve.
using UnityEngine;

public static class WPresage
{
	public interface IADHandler
	{
		void OnAdNotFound();
	}

	public static void Initialize()
	{
		Debug.Log("Presage SDK: initialized");
	}

	public static void AdToServe(string type, IADHandler handler)
	{
		Debug.Log("Presage SDK: no " + type + " to serve");
		handler.OnAdNotFound();
	}
}
