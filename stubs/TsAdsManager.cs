// Stand-in for the ads manager: no ad service is run, each call only writes which ad call was made.
using UnityEngine;

public static class TsAdsManager
{
	public static void InitializeAdmobInterstitial() { Report("InitializeAdmobInterstitial"); }
	public static void HideAdmob() { Report("HideAdmob"); }
	public static void VisibleAdmob() { Report("VisibleAdmob"); }
	public static void ShowAdmobInterstitial() { Report("ShowAdmobInterstitial"); }
	public static void ShowUnityAd() { Report("ShowUnityAd"); }
	public static void ShowChartboost() { Report("ShowChartboost"); }

	static void Report(string call) { Debug.Log("[ads] " + call); }
}
