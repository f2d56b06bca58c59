// Plain stand-in for the ad service on the "Ads" object: it shows no ad, it prints which one it would show.
public class Ads : UnityEngine.MonoBehaviour {
	public void ShowAds () => System.Console.WriteLine ("ad ShowAds");
	public void ShowInterstitial () => System.Console.WriteLine ("ad ShowInterstitial");
}
