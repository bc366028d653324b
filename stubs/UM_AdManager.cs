// Stand-in for the mobile-ads plugin (SA_Singleton and UM_AdManager), not an ad service: it keeps which banners
// are shown and writes a line for each ad it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;
	public static T Instance {
		get {
			if (instance == null) {
				GameObject owner = new GameObject (typeof (T).Name);
				DontDestroyOnLoad (owner);
				instance = owner.AddComponent<T> ();
			}
			return instance;
		}
	}
}

public class UM_AdManager : SA_Singleton<UM_AdManager> {
	private int lastBannerId;
	private HashSet<int> shownBanners = new HashSet<int> ();
	public void Init () {
	}
	public void StartInterstitialAd () {
		Console.WriteLine ("ad interstitial");
	}
	public int CreateAdBanner (TextAnchor anchor) {
		return ++lastBannerId;
	}
	public void ShowBanner (int id) {
		shownBanners.Add (id);
		Console.WriteLine ("ad banner " + id);
	}
	public bool IsBannerOnScreen (int id) {
		return shownBanners.Contains (id);
	}
}
