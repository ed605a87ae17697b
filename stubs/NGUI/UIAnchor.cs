// Part of the NGUI replacement: stands in for NGUI's UIAnchor (the side of the screen an object
// is pinned to). Nothing is laid out on a screen here, so only its settings are kept.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera = null;
	public GameObject container = null;
	public Side side = Side.Center;
	public bool runOnlyOnce = true;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;
}
