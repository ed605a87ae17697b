/*
 * Clicking centers the enclosing scroll view on this object. It uses a parent UICenterOnChild when
 * one exists, and otherwise springs a clipped parent panel.
 */
using UnityEngine;

[AddComponentMenu("NGUIExtra/Center Scroll View on Click")]
public class NGUIExtraCenterOnClick : MonoBehaviour
{
	public bool isEnable = true;
    public float strenght = 6f;

	void OnClick () {
		if(!isEnable){
			return;
		}
		Click();
	}
	
	public void Click(){
		UICenterOnChild child = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

		if (child != null){
			if (child.enabled){
				child.CenterOn(transform);
			}
		}else if (panel != null && panel.clipping != UIDrawCall.Clipping.None){
			UIScrollView sv = panel.GetComponent<UIScrollView>();

			// Negating this object's position in panel space gives the panel offset that puts it
			// at the panel's local origin. Axes the scroll view cannot move keep their current
			// offset.
			Vector3 constraint = -panel.cachedTransform.InverseTransformPoint(transform.position);
			if (!sv.canMoveHorizontally) constraint.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) constraint.y = panel.cachedTransform.localPosition.y;

			SpringPanel.Begin(panel.cachedGameObject, constraint, strenght);
		}
	}
}
