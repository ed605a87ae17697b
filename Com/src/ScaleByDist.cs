/*
 * Sets the object's scale on the chosen axes from its distance to referenceTransform. The scale
 * goes linearly from 1 at minDistance to scale at maxDistance, and is updated each frame or each
 * physics step.
 */
using UnityEngine;

public class ScaleByDist : MonoBehaviour
{
	public float maxDistance = 100;
	public float minDistance = 0;
	public float scale = 0.8f;
	public bool isScaleX = true;
	public bool isScaleY = true;
	public bool isScaleZ = false;
	public Transform referenceTransform;
	
	public bool useFixedUpdate = false; // true: 物件和Camera有渲染時間差
	
	protected Transform tr;
	
	void Awake()
	{
		tr = transform;
	}
	
	void Update()
	{
		if(!useFixedUpdate)
		doUpdate();
	}
	
	void FixedUpdate()
	{
		if(useFixedUpdate)
		doUpdate();	
	}
	
	protected void doUpdate()
	{
		// Multiplying by localScale undoes this object's own scale in the inverse transform, so
		// the scale set here does not change the measured distance. With no reference, the
		// distance clamps to minDistance and the scale stays 1.
		Vector3 viewerRelativePosition = (referenceTransform != null) ? 
			Vector3.Scale(tr.InverseTransformPoint(referenceTransform.position), tr.localScale) : Vector3.zero;
		
		float d = Mathf.Clamp(viewerRelativePosition.magnitude, minDistance, maxDistance);
		float q = (d - minDistance)/(maxDistance - minDistance);
		// Example: min 0, max 100, scale 0.8 and distance 50 give q = 0.5, then 1 - 0.5 × 0.2 =
		// 0.9.
		q = 1.0f - q * (1.0f - scale);
		tr.localScale = new Vector3(isScaleX ? q : 1, isScaleY ? q : 1, isScaleZ ? q : 1);
	}
}
