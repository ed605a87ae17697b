using UnityEngine;

/// <summary>
/// A camera pose kept in a scene's dummy (the "cam_pose" point): apply puts the camera at this
/// point's position and rotation and gives it this pose's field of view and clip planes.
/// </summary>
public class MOLCameraInfo : MonoBehaviour
{
	public float fieldOfView = 60f;
	public float nearClipPlane = 0.3f;
	public float farClipPlane = 1000f;

	public void apply(Camera cam)
	{
		if (cam == null)
		{
			return;
		}
		Transform camTr = cam.transform;
		camTr.position = transform.position;
		camTr.rotation = transform.rotation;
		cam.fieldOfView = fieldOfView;
		cam.nearClipPlane = nearClipPlane;
		cam.farClipPlane = farClipPlane;
	}
}
