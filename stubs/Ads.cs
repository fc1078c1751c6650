// Stand-in for the ad service (no real ads here): the messages that src/ sends to the object
// tagged "ishtehaar", each printing what it would show or hide.
using UnityEngine;

public class ads : MonoBehaviour {
	public void showNativeAd() => Engine.Log("ads: native ad shown");
	public void hideNativeAd() => Engine.Log("ads: native ad hidden");
	public void showAdmobBanner() => Engine.Log("ads: banner shown");
	public void HideAdmobbanner() => Engine.Log("ads: banner hidden");
	public void AdmobInterstital() => Engine.Log("ads: interstitial shown (AdmobInterstital)");
	public void InterstitialAD() => Engine.Log("ads: interstitial shown (InterstitialAD)");
}
