// Part of the NGUI replacement: stands in for NGUI's UICamera (the event system). There is no
// pointer; the player delivers taps and typing through Click and Type, which send the NGUI
// messages (OnPress, OnSelect, OnClick) to the object as NGUI would. The views give an area only to
// fully anchored widgets (UIRect.anchoredRect), so only their colliders are hit by a screen point or
// lie over another object (Raycast, Cover).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>State of the touch (or mouse button) that is being processed.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		public float pressTime = 0f;
	}

	/// <summary>Enabled event cameras.</summary>
	public static List<UICamera> list = new List<UICamera>();

	public static UICamera current = null;
	public static Camera currentCamera = null;
	public static MouseOrTouch currentTouch = null;
	public static int currentTouchID = -100;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	static GameObject mSelected;
	static readonly List<GameObject> mPressed = new List<GameObject>();

	/// <summary>Layers whose objects this camera delivers events to.</summary>
	public int eventReceiverMask = -1;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>The object that has the focus (an input being typed into, the last tapped object).
	/// Changing it sends OnSelect(false) to the old object and OnSelect(true) to the new one.</summary>
	public static GameObject selectedObject
	{
		get
		{
			if (mSelected != null && !mSelected.activeInHierarchy) mSelected = null;
			return mSelected;
		}
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	/// <summary>True while a tap on the object is being delivered.</summary>
	public static bool IsPressed(GameObject go) { return go != null && mPressed.Contains(go); }

	/// <summary>Whether a UI collider lies under a screen position.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		lastHit = new RaycastHit();
		foreach (UIRoot ui in UIRoot.list)
		{
			float adjustment = ui.pixelSizeAdjustment;
			Vector3 point = new Vector3((inPos.x - Screen.width / 2f) * adjustment, (inPos.y - Screen.height / 2f) * adjustment, 0f);
			if (HitAt(ui, point, int.MinValue) != null) return true;
		}
		return false;
	}

	/// <summary>The collider that a tap at go's place lands on instead of go: one of a panel drawn
	/// above go's panel whose area holds that place. Null when the tap reaches go.</summary>
	public static GameObject Cover(GameObject go)
	{
		UIRoot ui = NGUITools.FindInParents<UIRoot>(go);
		if (ui == null) return null;
		UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
		return HitAt(ui, ui.transform.InverseTransformPoint(go.transform.position), panel != null ? panel.depth : 0);
	}

	/// <summary>The active collider of the deepest panel above aboveDepth whose area holds the point
	/// (in the root's space).</summary>
	static GameObject HitAt(UIRoot ui, Vector3 point, int aboveDepth)
	{
		GameObject hit = null;
		foreach (UIRect rect in ui.GetComponentsInChildren<UIRect>())
		{
			Collider col = rect.GetComponent<Collider>();
			UIPanel panel = NGUITools.FindInParents<UIPanel>(rect.gameObject);
			int depth = panel != null ? panel.depth : 0;
			if (col == null || !col.enabled || !rect.isFullyAnchored || depth <= aboveDepth || !rect.anchoredRect.Contains(point)) continue;
			hit = rect.gameObject;
			aboveDepth = depth;
		}
		return hit;
	}

	/// <summary>Sends an NGUI event to the object, if it is active.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Whether a tap on the object would reach it: it must be active in the hierarchy, a
	/// collider on it must be enabled, and a UIButton on it must be enabled.</summary>
	public static bool CanClick(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		UIButton btn = go.GetComponent<UIButton>();
		if (btn != null && !btn.isEnabled) return false;
		return true;
	}

	/// <summary>The player's tap: delivers OnPress(true), selection, OnPress(false) and OnClick to
	/// the object the way NGUI does for a touch that goes down and up on it, with current and
	/// currentTouch set during the calls. The object's own handlers run, and UIButton, UIToggle,
	/// UIButtonColor, UIDragScrollView ... on it react to the same messages. False when blocked.</summary>
	public static bool Click(GameObject go)
	{
		if (!CanClick(go)) return false;
		press(go, touch =>
		{
			Notify(go, "OnPress", true);
			selectedObject = go;
			mPressed.Remove(go);
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
		});
		return true;
	}

	/// <summary>The player's drag and drop: presses go, drags it, releases it over target, which
	/// gets OnDrop(go) as NGUI sends it. False when go cannot be pressed or target is inactive.</summary>
	public static bool Drag(GameObject go, GameObject target)
	{
		if (!CanClick(go) || target == null || !target.activeInHierarchy) return false;
		press(go, touch =>
		{
			Notify(go, "OnPress", true);
			Notify(go, "OnDrag", new Vector2(1f, 0f));
			touch.current = hoveredObject = target;
			Notify(target, "OnDrop", go);
			mPressed.Remove(go);
			Notify(go, "OnPress", false);
		});
		return true;
	}

	/// <summary>Runs the events of one touch on go with NGUI's current camera and touch set as
	/// during a real press, and restores them after.</summary>
	static void press(GameObject go, System.Action<MouseOrTouch> events)
	{
		UICamera prevCam = current;
		MouseOrTouch prevTouch = currentTouch;
		int prevID = currentTouchID;
		current = FindCameraFor(go);
		currentCamera = current != null ? current.cachedCamera : null;
		currentTouchID = -1;
		MouseOrTouch touch = new MouseOrTouch();
		touch.pos = lastTouchPosition;
		touch.current = touch.pressed = go;
		touch.pressTime = RealTime.time;
		currentTouch = touch;
		hoveredObject = go;
		mPressed.Add(go);
		try
		{
			events(touch);
		}
		finally
		{
			mPressed.Remove(go);
			currentTouch = prevTouch;
			currentTouchID = prevID;
			current = prevCam;
			currentCamera = current != null ? current.cachedCamera : null;
		}
	}

	/// <summary>The player's typing: selects the UIInput on the object (or below it), sets its text
	/// as typing would (validation and character limit applied, onChange fired) and, when submit is
	/// true, presses Enter (onSubmit fired, focus released). False when there is no usable input.</summary>
	public static bool Type(GameObject go, string text, bool submit = true)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIInput input = go.GetComponent<UIInput>();
		if (input == null) input = go.GetComponentInChildren<UIInput>();
		if (input == null || !input.enabled) return false;
		Collider col = input.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;

		UICamera prevCam = current;
		current = FindCameraFor(input.gameObject);
		currentCamera = current != null ? current.cachedCamera : null;
		try
		{
			selectedObject = input.gameObject;
			input.TypeText(text ?? "");
			if (submit)
			{
				input.Submit();
				if (selectedObject == input.gameObject) selectedObject = null;
			}
		}
		finally
		{
			current = prevCam;
			currentCamera = current != null ? current.cachedCamera : null;
		}
		return true;
	}

	/// <summary>The enabled event camera whose layer mask sees the object's layer (or any).</summary>
	public static UICamera FindCameraFor(GameObject go)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			UICamera cam = list[i];
			if (cam == null || !cam.enabled) continue;
			if (go != null && (cam.eventReceiverMask & (1 << go.layer)) == 0) continue;
			return cam;
		}
		return list.Count > 0 ? list[0] : null;
	}

	protected virtual void Awake() { }
	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
}
