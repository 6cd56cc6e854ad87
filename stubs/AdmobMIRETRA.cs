// Stand-in for the ad banner plug-in (not the plug-in): no network; it keeps and prints whether the
// banner is shown.
using UnityEngine;

public class AdmobMIRETRA : MonoBehaviour {
	public bool shown;

	public void showBanner() {
		shown = true;
		print("banner shown");
	}
	public void hideBanner() {
		shown = false;
		print("banner hidden");
	}
}

public class AdmobMIRETRA_Interstitial { }
