/*
 * Same flag-driven ad bridge as JavaCalls, but with its own static flags, and Start queues a
 * banner show instead of a hide. Player's ad handshake writes to JavaCalls, not to these fields.
 */
using UnityEngine;

public class JavaCalls1 : MonoBehaviour {
	public static bool showBannerAds;
	public static bool hideBannerAds;
	public static bool showInterstitialAds;

	public static bool isInterstitialAdShowing;
	
	// Use this for initialization
	void Start () {
	showBannerAds = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(showBannerAds){
			print("show banner");
			showBannerAds = false;
			CallJavaShowBannerAds(true);
		}
		
		if(hideBannerAds){
			print("hide banner");
			hideBannerAds = false;
			CallJavaShowBannerAds(false);
		}
		
		// The interstitial request is handled last in the frame, after any banner show or hide.
		if(showInterstitialAds){
			print("Show Interstitial Ad");
			showInterstitialAds = false;
			CallJavaShowInterstitialAds();
		}	
	
	}
	
	void CallJavaShowBannerAds(bool isShow){
		using(AndroidJavaClass jClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
		using(AndroidJavaObject jo = jClass.GetStatic<AndroidJavaObject>("currentActivity")){
	
		// Passes true to show the banner and false to hide it, matching the two flag branches.
		jo.CallStatic("callShowBannerAd",isShow);
		}
		}
	}
	
	void CallJavaShowInterstitialAds(){
		using(AndroidJavaClass jClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
		using(AndroidJavaObject jo = jClass.GetStatic<AndroidJavaObject>("currentActivity")){
	
		jo.CallStatic("callShowInterstitialAd");
		}
		}
	}
}
