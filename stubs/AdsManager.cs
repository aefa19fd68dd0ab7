// Stand-in for the AdMob ad service, not an ad network: it logs that an interstitial is shown and
// counts it. Swipe finds it by the tag "AdsManager".
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public int interstitialsShown;

	public void ShowAdmobInterstitial()
	{
		interstitialsShown++;
		Debug.Log("Interstitial ad shown (" + interstitialsShown + ")");
	}
}
