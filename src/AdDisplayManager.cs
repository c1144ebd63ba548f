/*
 * Holds the full-screen ad object and hides it on request through NGUITools.SetActive.
 */
using UnityEngine;

public class AdDisplayManager : MonoBehaviour
{
	public GameObject fullScreenAd;

	public void HideFullScreenAd()
	{
		NGUITools.SetActive(fullScreenAd, false);
	}
}
