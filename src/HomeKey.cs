/*
 * A component that only carries the static flag handAd.
 */
using UnityEngine;

public class HomeKey : MonoBehaviour
{
	public static bool handAd;
}
