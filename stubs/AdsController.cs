// Stand-in for the ad network's full-screen ads (no ad network here): on the "AdsController"
// object of MainStage, it prints that an ad shows on every ShowAdTurnDelay-th end screen.
using UnityEngine;

public class AdsController : MonoBehaviour {

	void ShowFullAds(){
		if(GlobalScript.Instance.ShowAdToken >= GlobalScript.Instance.ShowAdTurnDelay){
			GlobalScript.Instance.ShowAdToken = 0;
			Debug.Log("full-screen ad shows");
		}
	}
}
