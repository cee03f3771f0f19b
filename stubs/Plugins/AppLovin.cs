// Stands in for the AppLovin SDK: no ad to give, so every preload fails, told to the listener object; only a test's own call makes an ad ready.
using UnityEngine;

public static class AppLovin
{
	public static bool interstitialReady;
	static string listener;

	public static void SetSdkKey (string key)
	{
	}

	public static void InitializeSdk ()
	{
	}

	public static void SetUnityAdListener (string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static bool HasPreloadedInterstitial ()
	{
		return interstitialReady;
	}

	public static void PreloadInterstitial ()
	{
		Send ("LOADINTERFAILED");
	}

	public static void LoadRewardedInterstitial ()
	{
		Send ("LOADREWARDEDFAILED");
	}

	public static void ShowInterstitial ()
	{
		interstitialReady = false;
		Send ("DISPLAYEDINTER");
	}

	static void Send (string ev)
	{
		GameObject.Find (listener)?.SendMessage ("onAppLovinEventReceived", ev);
	}
}
