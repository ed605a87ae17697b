// Part of the NGUI replacement: stands in for NGUI's UIRoot (the virtual screen height and the
// pixel size adjustment derived from it).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	/// <summary>Height of the UI in virtual pixels.</summary>
	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize) return manualHeight;
			if (scalingStyle == Scaling.FixedSizeOnMobiles &&
				(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android))
				return manualHeight;
			int h = Mathf.Max(2, Screen.height);
			if (h < minimumHeight) return minimumHeight;
			if (h > maximumHeight) return maximumHeight;
			return h;
		}
	}

	/// <summary>Virtual pixels per screen pixel.</summary>
	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }

	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		return (float)activeHeight / height;
	}

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot rt = NGUITools.FindInParents<UIRoot>(go);
		return rt != null ? rt.pixelSizeAdjustment : 1f;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
}
