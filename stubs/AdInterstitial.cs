// Stand-in for the interstitial-ad component, not an ad service: it shows no ad and only says that
// one was asked for.
using UnityEngine;

public class AdInterstitial : MonoBehaviour {

	public void CallInterstitialAd () {
		Engine.Say("ad: interstitial asked for");
	}
}
