using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Picks town objects with the mouse or a tap: a release that is not over the NGUI interface
/// casts a ray from the main camera into the pickable layer, and the NPC owning the hit collider
/// gets onClicked. Walking to the touched point is the self hero's own job.
/// </summary>
public class RayCaster : MonoBehaviour
{
	private void Update()
	{
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		Vector3 mousePos = Input.mousePosition;
		if (UICamera.Raycast(mousePos))
		{
			return;
		}
		Camera cam = Camera.main;
		if (cam == null)
		{
			return;
		}
		Ray ray = cam.ScreenPointToRay(mousePos);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, Util.PICKABLE_LAYER_MASK) || hit.collider == null)
		{
			return;
		}
		NPCBase npc = hit.collider.GetComponentInParent<NPCBase>();
		if (npc != null)
		{
			npc.onClicked();
		}
	}
}
