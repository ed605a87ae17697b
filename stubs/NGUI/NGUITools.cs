// Part of the NGUI replacement: stands in for NGUI's NGUITools and NGUIMath helpers (hierarchy
// look-ups, activation, sound without output, widget bounds and spring math).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Volume used by PlaySound; the stand-in plays nothing.</summary>
	public static float soundVolume = 1f;

	/// <summary>Sounds are art: nothing is played.</summary>
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

	/// <summary>Nearest component of type T on the object or one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
}

public static class NGUIMath
{
	/// <summary>Pivot as a 0..1 offset, x from the left and y from the bottom.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>Frame-rate independent approach of 'to' (13 is NGUI's usual strength).</summary>
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float k = Mathf.Clamp01(0.001f * strength);
		return 1f - Mathf.Pow(1f - k, deltaTime * 1000f);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	/// <summary>Bounds of the active widgets under 'content', in the space of 'relativeTo'.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		if (relativeTo != null && content != null)
		{
			UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
			for (int i = 0; i < widgets.Length; ++i)
			{
				UIWidget w = widgets[i];
				if (w == null || !w.enabled || !w.gameObject.activeInHierarchy) continue;
				Vector3[] corners = w.localCorners;
				for (int j = 0; j < 4; ++j)
				{
					Vector3 p = relativeTo.InverseTransformPoint(w.cachedTransform.TransformPoint(corners[j]));
					if (!any) { min = max = p; any = true; }
					else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
				}
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }
}
