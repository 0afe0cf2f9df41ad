// Stand-in for the ad networks: AdColony's ADCVideoZoneType, and one plain ad-network component
// that receives ShowAds, logs it and counts the ads it has shown. No ad is fetched or shown.
using UnityEngine;

public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}

public class AdNetwork : MonoBehaviour
{
	public int AdsShown;

	void ShowAds()
	{
		AdsShown++;
		Debug.Log(name + ": ShowAds");
	}
}
