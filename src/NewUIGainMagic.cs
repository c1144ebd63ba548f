/*
 * Each PlayHurtAnim call resets the scale tween to its start and plays it forward again.
 */
using UnityEngine;

public class NewUIGainMagic : MonoBehaviour
{
	public TweenScale hurtTween;

	public void PlayHurtAnim()
	{
		hurtTween.ResetToBeginning();
		hurtTween.PlayForward();
	}
}
