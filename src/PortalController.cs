/*
 * Stores the position of the portal that was used and opens the portal panel.
 */
using UnityEngine;

public class PortalController : MonoBehaviour
{
	public GameObject portalPanel;
	public Vector3i portalPos;

	public void OpenPortal(Vector3i pos)
	{
		portalPos = pos;
		NGUITools.SetActive(portalPanel, true);
	}
}
