/*
 * Initializes the ad manager, starts interstitial ads, and creates an upper-right banner whose id
 * is stored for Shop.
 */
using UnityEngine;

public class UMPlugin : MonoBehaviour{ 
	public static int bannerId1;
	// Use this for initialization
	void Start () {
		SA_Singleton<UM_AdManager>.Instance.Init();
		SA_Singleton<UM_AdManager>.Instance.StartInterstitialAd();

		bannerId1 =  SA_Singleton<UM_AdManager>.Instance.CreateAdBanner(TextAnchor.UpperRight);
		SA_Singleton<UM_AdManager>.Instance.ShowBanner(bannerId1);
	}
}
