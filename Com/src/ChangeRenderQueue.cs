using UnityEngine;

/// <summary>
/// Puts the materials of every renderer under this object into render queue renderQueue, so an
/// effect shown in the interface draws in front of (or behind) the NGUI widgets, which draw from
/// queue 3000 on. The queue is applied when the object starts and again whenever it is changed.
/// </summary>
public class ChangeRenderQueue : MonoBehaviour
{
	public int renderQueue = 3000;

	private int appliedQueue = -1;

	private void Start()
	{
		apply();
	}

	private void Update()
	{
		if (appliedQueue != renderQueue)
		{
			apply();
		}
	}

	private void apply()
	{
		foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material material in renderer.materials)
			{
				if (material != null)
				{
					material.renderQueue = renderQueue;
				}
			}
		}
		appliedQueue = renderQueue;
	}
}
