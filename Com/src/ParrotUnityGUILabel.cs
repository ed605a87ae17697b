using UnityEngine;

/// <summary>
/// A floating text drawn with Unity's immediate-mode GUI at the screen point of its transform,
/// in its style (font, size, text colour); ParrotDamageText moves the transform.
/// </summary>
public class ParrotUnityGUILabel : MonoBehaviour
{
	public string text = string.Empty;
	public GUIStyle style = new GUIStyle();
	/// <summary>
	/// Size of the label's box in pixels, centred on the transform's screen point.
	/// </summary>
	public Vector2 size = new Vector2( 200f, 40f );

	private void OnGUI()
	{
		Camera cam = Camera.main;
		if ( cam == null )
			return;

		Vector3 screenPos = cam.WorldToScreenPoint( transform.position );
		// Behind the camera: nothing to draw.
		if ( screenPos.z < 0f )
			return;

		// GUI space runs top-down while screen space runs bottom-up.
		Rect rect = new Rect( screenPos.x - size.x * 0.5f, Screen.height - screenPos.y - size.y * 0.5f, size.x, size.y );
		GUI.Label( rect, text, style );
	}
}
