// Replacement for the NGUI user interface kit, which is not to be had here: the widgets keep their
// state in fields, and the host prints them.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the start of the list.</summary>
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}
}

/// <summary>Scales its object from `from` to `to` over duration seconds once played.</summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);
	public float duration = 0.2f;
	private float factor = 1f;

	public void ResetToBeginning()
	{
		factor = 0f;
		transform.localScale = from;
	}

	public void PlayForward()
	{
		enabled = true;
	}

	private void Update()
	{
		factor += Time.deltaTime / duration;
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.active = state;
	}

	/// <summary>A copy of the prefab under the parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		return child;
	}
}
