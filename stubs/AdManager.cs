// Stand-in for the ad network (a component of the scene): prints which ad it stands for.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public void ShowDilaogAd(int rate)
	{
		Debug.Log("Ad: dialog ad");
	}

	public void ShowInst(int rate, float delay)
	{
		Debug.Log("Ad: interstitial");
	}

	public void HideBanner()
	{
		Debug.Log("Ad: banner hidden");
	}
}
