/*
 * Base panel that shows and hides its own GameObject through NGUITools.SetActive; subclasses may
 * override both.
 */
using UnityEngine;

public class NewUIBase : MonoBehaviour
{
	public virtual void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public virtual void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
