/*
 * Turns an NGUI scroll view into a paged carousel with page-indicator dots. pageLeft, pageRight
 * and gotoPage set targetPage and a target drag amount (page index over totalPages - 1) and send
 * the begin message. LateUpdate eases the scroll view toward that target each frame; on arrival it
 * commits currentPage and sends the end message, and IsAnimating is true between those two points.
 * rebuildDots lays out one plain dot per page plus a single current dot, and refreshDots moves the
 * current dot and changes which plain dot is hidden.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Paged View")]
public class UIPagedView : MonoBehaviour
{
	public UIScrollView draggablePanel;
	public UISprite templateCurrentDotSpr;
	public UISprite templateDotSpr;
	/// <summary>
	/// Page width in drag units; UIPagedViewContents uses it to turn a drag distance into a page
	/// count.
	/// </summary>
	public float widthOfPage = 200;
	public int totalPages = 1;
	public float pageVelocityThreshold = 300;
	/// <summary>
	/// Fraction of widthOfPage a slow drag must cover to change page.
	/// </summary>
	public float pageWidthThreshold = 0.618f;
	public float pageScrollThreshold = 0.1f;
	public float velocity = 5.0f;
	public float dotSpace = 30;
	public GameObject eventReceiver;
	public string beginPageFunctionName = "OnBeginPage";
	public string endPageFunctionName = "OnEndPage";
	
	private int currentPage = 0;
	private int targetPage = 0;
	/// <summary>
	/// Drag amounts are normalised scroll positions, 0 at the first page and 1 at the last.
	/// </summary>
	private float currentDragAmount = 0;
	private float targetDragAmount = 0;
	private float dotBeginX;
	private GameObject[] dotsGo;
	private Transform currentDotTr;
	
	public int CurrentPage
	{
		get{return currentPage;}
	}
	public int TotalPages
	{
		get{return totalPages;}
		set{
			totalPages = value;
			rebuildDots();
		}
	}
	public bool IsAnimating
	{
		get{return (currentPage != targetPage);}
	}
	
	/// <summary>
	/// Moves targetPage back by up to pages, clamped at 0. If the view is already at the first
	/// page, it only springs back through reset. Example: 5 pages, target 3 and pages 2 give target
	/// 1 and targetDragAmount 1/4 = 0.25.
	/// </summary>
	public void pageLeft(int pages = 1)
	{
		if (targetPage > 0)
		{
			draggablePanel.DisableSpring();
			draggablePanel.currentMomentum = Vector3.zero;
			int lastTargetPage = targetPage;
			targetPage = Mathf.Max(targetPage - pages, 0);
			// The animation starts from where the panel really is, so a partial drag continues
			// smoothly.
			currentDragAmount = getCurrentDragAmount();
			// With a single page the divisor would be 0, so the target is fixed at 0.
			targetDragAmount = totalPages > 1 ? (float)targetPage/(float)(totalPages - 1) : 0;
			refreshDots(lastTargetPage);
			
			if (eventReceiver != null)
			{
				eventReceiver.SendMessage(beginPageFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			reset();
		}
	}
	
	public void pageRight(int pages = 1)
	{
		if (targetPage < totalPages - 1)
		{
			draggablePanel.DisableSpring();
			draggablePanel.currentMomentum = Vector3.zero;
			int lastTargetPage = targetPage;
			targetPage = Mathf.Min(targetPage + pages, totalPages - 1);
			currentDragAmount = getCurrentDragAmount();
			targetDragAmount = totalPages > 1 ? (float)targetPage/(float)(totalPages - 1) : 0;
			refreshDots(lastTargetPage);
			
			if (eventReceiver != null)
			{
				eventReceiver.SendMessage(beginPageFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			reset();
		}		
	}

	public void gotoPage(int page)
	{
		if (page >= 0 && page < totalPages)
		{
			draggablePanel.DisableSpring();
			draggablePanel.currentMomentum = Vector3.zero;
			int lastTargetPage = targetPage;
			targetPage = page;
			currentDragAmount = getCurrentDragAmount();
			targetDragAmount = totalPages > 1 ? (float)targetPage/(float)(totalPages - 1) : 0;
			refreshDots(lastTargetPage);
			
			if (eventReceiver != null)
			{
				eventReceiver.SendMessage(beginPageFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
			
		}
		else
		{
			reset();
		}		
	}
	
	/// <summary>
	/// Acts only when no page change is running. If the panel sits between the ends (drag amount
	/// strictly between 0 and 1), it eases back to the current page; at exactly 0 or 1 nothing
	/// happens.
	/// </summary>
	public void reset()
	{
		if (!IsAnimating)
		{
			float ret = getCurrentDragAmount();
			if (ret > 0 && ret < 1)
			{
				draggablePanel.DisableSpring();
				draggablePanel.currentMomentum = Vector3.zero;
				currentDragAmount = ret;
				targetDragAmount = totalPages > 1 ? (float)currentPage/(float)(totalPages-1) : 0;
			}
		}
	}
	
	void Start()
	{
		rebuildDots();
	}
	
	/// <summary>
	/// Eases the panel each frame: Lerp by deltaTime × velocity closes that fraction of the gap, so
	/// velocity 5 at 0.02 s per frame moves 10% of the remaining distance. Within 0.001 of the
	/// target it snaps, and the first such frame after a page change commits currentPage and sends
	/// the end message.
	/// </summary>
	void LateUpdate()
	{
		if (Mathf.Abs(targetDragAmount - currentDragAmount) < 0.001f)
		{
			currentDragAmount = targetDragAmount;
			if (currentPage != targetPage)
			{
				draggablePanel.SetDragAmount(currentDragAmount, 0, false);
				currentPage = targetPage;
				if (eventReceiver != null)
				{
					eventReceiver.SendMessage(endPageFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			currentDragAmount = Mathf.Lerp(currentDragAmount, targetDragAmount, Time.deltaTime * velocity);
			draggablePanel.SetDragAmount(currentDragAmount, 0, false);
		}
	}
	
	internal void press(bool pressed)
	{
		if (draggablePanel != null)
		{
			// Presses and drags are forwarded so the scroll view follows the pointer; the drag
			// delta itself is not passed on.
			draggablePanel.Press(pressed);
		}
	}
	
	internal void drag(Vector2 delta)
	{
		if (draggablePanel != null)
		{
			draggablePanel.Drag();
		}
	}
	
	/// <summary>
	/// Returns the horizontal scroll position as a value from 0 to 1: the share of out-of-view
	/// content that lies left of the clip region. Soft-clip edges widen the bounds first. Example:
	/// 300 units hidden on the left and 500 on the right give 300/800 = 0.375. If almost nothing is
	/// hidden, the result is 0.
	/// </summary>
	private float getCurrentDragAmount()
	{
		Bounds bounds = draggablePanel.bounds;
		Vector2 min = bounds.min;
		Vector2 max = bounds.max;
		if (draggablePanel.panel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			Vector2 soft = draggablePanel.panel.clipSoftness;
			min -= soft;
			max += soft;
		}
		Vector4 clip = draggablePanel.panel.finalClipRegion;
		float hw = clip.z * 0.5f;
		float leftOffset = clip.x - hw - min.x;
		float rightOffset = max.x - hw - clip.x;
		float dis = max.x - min.x;
		leftOffset /= dis;
		rightOffset /= dis;
		float rads = leftOffset + rightOffset;
		return rads > 1e-3f ? leftOffset / rads : 0;
	}
	
	/// <summary>
	/// Destroys any previous dots and clones the templates: one plain dot per page, centred on the
	/// plain template's x, and a current dot at currentPage. With 3 pages and dotSpace 30, dotEndX
	/// is 1.5 × 30 - 15 = 30, so the dots sit at template x - 30, x and x + 30.
	/// </summary>
	private void rebuildDots()
	{
		if (templateCurrentDotSpr != null && templateDotSpr != null)
		{
			if(dotsGo != null)
			{
				for (int i = 0, imax = dotsGo.Length; i<imax; i++)
					GameObject.Destroy(dotsGo[i].gameObject);
			}
			
			dotsGo = new GameObject[totalPages];
			float dotEndX = (totalPages/2f) * dotSpace - dotSpace/2;
			dotBeginX = templateDotSpr.cachedTransform.localPosition.x - dotEndX;
			for (int i=0; i<totalPages; ++i)
			{
				dotsGo[i] = GameObject.Instantiate(templateDotSpr.cachedGameObject) as GameObject;
                dotsGo[i].name = "spr_dot_" + i;
				dotsGo[i].transform.parent = templateDotSpr.cachedTransform.parent;
				dotsGo[i].transform.localPosition = new Vector3(dotBeginX + i*dotSpace, 
					templateDotSpr.cachedTransform.localPosition.y, templateDotSpr.cachedTransform.localPosition.z);
				dotsGo[i].transform.localScale = templateDotSpr.cachedTransform.localScale;
				dotsGo[i].transform.localRotation = templateDotSpr.cachedTransform.localRotation;
				// The plain dot under the current page is hidden, so only the current dot shows
				// there.
				dotsGo[i].SetActive(i != currentPage);
			}
			
			if (currentDotTr != null)
			{
				GameObject.Destroy(currentDotTr.gameObject);
			}
			
			currentDotTr = GameObject.Instantiate(templateCurrentDotSpr.cachedTransform) as Transform;
            currentDotTr.name = "spr_current_dot";
			currentDotTr.parent = templateCurrentDotSpr.cachedTransform.parent;
			currentDotTr.localPosition = new Vector3(dotBeginX + currentPage*dotSpace, 
				templateCurrentDotSpr.cachedTransform.localPosition.y, templateCurrentDotSpr.cachedTransform.localPosition.z);
			currentDotTr.localScale = templateCurrentDotSpr.cachedTransform.localScale;
			currentDotTr.localRotation = templateCurrentDotSpr.cachedTransform.localRotation;
			currentDotTr.gameObject.SetActive(totalPages > 0);
		}
	}
	
	/// <summary>
	/// Moves the current dot to targetPage, shows the plain dot of the previous target again and
	/// hides the one now covered. The length checks keep indexes inside dotsGo after totalPages
	/// shrinks.
	/// </summary>
	private void refreshDots(int lastTargetPage)
	{
		if (currentDotTr != null)
		{
			currentDotTr.localPosition = new Vector3(dotBeginX + targetPage*dotSpace, 
				currentDotTr.localPosition.y, currentDotTr.localPosition.z);
		}
		if (dotsGo != null && dotsGo.Length > targetPage)
		{
			if (lastTargetPage < dotsGo.Length)
			{
				dotsGo[lastTargetPage].SetActive(true);
			}
			dotsGo[targetPage].SetActive(false);
		}
	}
}
