/*
 * Forwards a ShowAds message to one of two ad objects. ShowOnlyAdColonyAds is checked first, so it
 * wins when both flags are set, and with neither set the calls alternate between AdC and UAds.
 */
using UnityEngine;

public class AdsHandler : MonoBehaviour {
	
	public GameObject UAds, AdC;
	public bool ShowOnlyUnityAds, ShowOnlyAdColonyAds;
	bool isShowAds;
	
	//Call from button
	public void ShowUAds()
	{
		UAds.SendMessage("ShowAds");
		Debug.Log("ShowUnityAds_()");
	}
	
	//Call from button
	public void ShowACAds()
	{
		AdC.SendMessage("ShowAds");
		Debug.Log("ShowAdcomlony_()");
	}
	
	public void ShowAds()
	{
		if(ShowOnlyAdColonyAds)
		{
			AdC.SendMessage("ShowAds");
			return;
		}
		else if(ShowOnlyUnityAds)
		{
			UAds.SendMessage("ShowAds");
			return;
		}
		else
		{
			// The flag starts false and flips on each call, so the first call goes to AdC, the
			// second to UAds, and so on.
			isShowAds = isShowAds ? false : true;
			
			if(!isShowAds)
			{
				UAds.SendMessage("ShowAds");
				Debug.Log("ShowUnityAds");
			}
			else
			{
				AdC.SendMessage("ShowAds");
				Debug.Log("ShowAdcolonyAds");
			}
		}
	}
}
