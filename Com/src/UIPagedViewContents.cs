/*
 * Handles input for content inside a UIPagedView. Presses and drags are forwarded to the scroll
 * view while no page change is animating, and the drag distance is accumulated. On release, the
 * accumulated drag becomes a page change or a spring-back. Scroll-wheel input moves one page at a
 * time.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Paged View Contents")]
public class UIPagedViewContents : MonoBehaviour
{
	public UIPagedView pagedView;
	
	private Vector2 totalDragDistance = Vector2.zero;
	private float beginPressTime = 0f;
	private bool isDrag = false;
	private Transform cachedTr;
	
	public Transform CachedTr
	{
		get{
			if (cachedTr == null)
			{
				cachedTr = transform;
			}
			return cachedTr;
		}
	}
	
	void Awake()
	{
		if (pagedView == null)
		{
			// Falls back to the nearest UIPagedView among the parents.
			pagedView = NGUITools.FindInParents<UIPagedView>(gameObject);
		}
	}
	
	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && pagedView != null)
		{
			if (!pagedView.IsAnimating)
			{
				pagedView.press(pressed);
			}
			if (pressed)
			{
				beginPressTime = Time.realtimeSinceStartup;
			}
			else if (isDrag)
			{
				float deltaTime = Time.realtimeSinceStartup - beginPressTime;
				// A release flips pages when either the drag speed or the drag distance passes its
				// threshold. The page count is the number of whole page widths dragged plus one:
				// with widthOfPage 200, a drag of -450 flips 2 + 1 = 3 pages right.
				float pageVelocity = totalDragDistance.x/deltaTime;
				if ((Mathf.Abs(pageVelocity) >= pagedView.pageVelocityThreshold)
					|| (Mathf.Abs(totalDragDistance.x) >= pagedView.widthOfPage*pagedView.pageWidthThreshold))
				{
					if (totalDragDistance.x < 0)
					{
						pagedView.pageRight((int)(Mathf.Abs(totalDragDistance.x)/pagedView.widthOfPage) + 1);
					}
					else
					{
						pagedView.pageLeft((int)(Mathf.Abs(totalDragDistance.x)/pagedView.widthOfPage) + 1);
					}
				}
				else
				{
					pagedView.reset();
				}
				beginPressTime = 0;
				isDrag = false;
				totalDragDistance = Vector2.zero;
			}
		}
	}
	
	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && pagedView != null)
		{
			if (!pagedView.IsAnimating)
			{
				pagedView.drag(delta);
			}
			isDrag = true;
			totalDragDistance += delta;
		}
	}
	
	void OnScroll(float delta)
	{
		// Positive scroll moves one page right and negative one page left; smaller deltas are
		// ignored.
		if (Mathf.Abs(delta) >= pagedView.pageScrollThreshold)
		{
			if (delta > 0)
			{
				pagedView.pageRight(1);
			}
			else
			{
				pagedView.pageLeft(1);
			}
		}
	}
}
