/*
 * Runs the slide-and-rotate entry and exit animations of an NGUI screen and manages its lifecycle.
 * pushing and popping only enqueue requests. processPushPopActions runs one request at a time: it
 * starts at once when the queue was empty, and otherwise FixedUpdate starts it after the running
 * action's completion handler clears currentPushPopAction. doPush and doPop build tweens for bgTr
 * and the staggered animTrs and keep the one that ends last in longestTween, which
 * canHandleUIEvent reads to hold back input until the animation is nearly over. Widgets tagged
 * FunctionWidget also blank the main camera while open, restore it in closing, and free unused
 * assets on terminate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GoEase = GoEaseType;

[AddComponentMenu("NGUIExtra/Widget")]
public partial class NGUIExtraWidget : NGUIExtraSubWidget
{
	public UIRoot uiRoot;
	public UICamera uiCamera;
	public Transform bgTr;
	/// <summary>
	/// These are animated in array order on push and in reverse order on pop, each starting
	/// animInterval seconds after the previous one.
	/// </summary>
	public Transform[] animTrs;
	public float animDuration = 1.0f;
	public float animInterval = 0.2f;
	/// <summary>
	/// canHandleUIEvent starts returning true again this many seconds before longestTween finishes.
	/// </summary>
	public float earlierUnlockUIEventSecs = 0.5f;
	
	/// <summary>
	/// Pending push and pop requests, run strictly one after another in arrival order.
	/// </summary>
	protected readonly Queue<PushPopAction> pushPopActionsQueue = new Queue<PushPopAction>();
	/// <summary>
	/// Non-null while a push or pop is animating. The tween completion handler sets it back to
	/// null, and only then can the next queued action start.
	/// </summary>
	protected NGUIExtraWidget.PushPopAction currentPushPopAction;
	/// <summary>
	/// The tween whose completion ends the current action; null when nothing is animating.
	/// </summary>
	protected AbstractGoTween longestTween;
	protected bool isNeedRestoreScene = false;
	/// <summary>
	/// Main camera mask saved by starting. A value of 0 means nothing was saved, so closing leaves
	/// the camera alone.
	/// </summary>
	protected int oldCullingMask = 0;

	/// <summary>
	/// Time from the start of the first staggered tween to the end of the last, plus the smallest
	/// positive float. With 3 animTrs, animDuration 1.0 and animInterval 0.2 it gives 1.0 + 2 × 0.2
	/// = 1.4 seconds.
	/// </summary>
	public float getTotalDestroyTime()
	{
		return animDuration + (animTrs != null ? (animTrs.Length - 1)*animInterval : 0) + Single.Epsilon;
	}
	
	/// <summary>
	/// Input is allowed only when the shared uiLimit is absent or unlimited, and the current
	/// animation has less than earlierUnlockUIEventSecs left. For example, 1.4 s total with 1.0 s
	/// elapsed leaves 0.4 &lt; 0.5, so the result is true.
	/// </summary>
	public bool canHandleUIEvent()
	{
		bool status = MoeOfLegends.Util.nguiExtraMan.uiLimit != null ? MoeOfLegends.Util.nguiExtraMan.uiLimit.isUnlimited() : true;
		if (status)
		{
			if (longestTween != null)
			{
				return longestTween.totalDuration - longestTween.totalElapsedTime < earlierUnlockUIEventSecs;
			}
			else
			{
				return true;
			}
		}
		return false;
	}
	
	public void setup(UICamera uiCamera, UIRoot uiRoot, int depthOffset)
	{
		// Points every UIAnchor below this widget at the given camera before the fields are
		// stored.
		setupUICamera(uiCamera);
		this.uiCamera = uiCamera;
		this.uiRoot = uiRoot;
		setupDepth(depthOffset, true);
	}
	
	protected override void initialize()
	{
		base.initialize();
	}
	
	protected override void starting()
	{
		base.starting();
		// Starts analytics page timing under the object's name; closing ends it.
		Umeng.Analytics.PageBegin(gameObject.name.ToString());
		
		// Every widget hides the loading indicator except the object with this name.
		if (gameObject.name != "panel_guide_dialogue")
		{
			hideUILoading();
		}
		
		// A FunctionWidget opened over a loaded scene sets the main camera's culling mask to 0, so
		// the scene behind it stops rendering. The old mask is saved only if it is not already 0.
		// This keeps a second widget from saving the blank mask over the real one, and that second
		// widget then restores nothing on close.
		if (CompareTag("FunctionWidget") && MoeOfLegends.Util.sceneMan.CurrentScenes[0] != null)
		{
			isNeedRestoreScene = true;
            if (Camera.main.cullingMask != 0)
            {
                oldCullingMask = Camera.main.cullingMask;
                Camera.main.cullingMask = 0;
            }
		}
	}
	
	/// <summary>
	/// Run by the pop-out completion handler in doPop. It restores the saved culling mask, destroys
	/// CachedGo and ends the analytics page.
	/// </summary>
	internal virtual void closing()
	{
		if (CompareTag("FunctionWidget") && isNeedRestoreScene)
		{
			if (oldCullingMask != 0)
			{
				Camera.main.cullingMask = oldCullingMask;
				oldCullingMask = 0;				
			}
			isNeedRestoreScene = false;
		}
		
		UnityEngine.Object.Destroy(CachedGo);
		Umeng.Analytics.PageEnd(gameObject.name.ToString());
	}
	
	protected override void terminate()
	{
		base.terminate();
		
		// Leaving a FunctionWidget unloads assets that are no longer referenced and forces a
		// garbage collection.
		if (CompareTag("FunctionWidget"))
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
	
	/// <summary>
	/// If an action is still running, processPushPopActions does nothing here, and FixedUpdate
	/// picks this request up after the completion handler fires. Requests queued behind others
	/// always wait for FixedUpdate.
	/// </summary>
	internal virtual void pushing(bool isIn, float delay)
	{
		PushPopAction ppa = new PushPopAction(PushPopAction.EAction.PUSH, isIn, delay);
		pushPopActionsQueue.Enqueue(ppa);
		if (pushPopActionsQueue.Count == 1)
		{
			processPushPopActions();
		}
	}
	
	/// <summary>
	/// Uses the same queuing rule as pushing, for a POP request.
	/// </summary>
	internal virtual void popping(bool isIn, float delay)
	{
		PushPopAction ppa = new PushPopAction(PushPopAction.EAction.POP, isIn, delay);
		pushPopActionsQueue.Enqueue(ppa);
		if (pushPopActionsQueue.Count == 1)
		{
			processPushPopActions();
		}
	}
	
	protected virtual void pushed(bool isIn)
	{
	}
	
	protected virtual void popped(bool isIn)
	{
	}

	internal virtual void fixedUpdate()
	{
	}
	
	/// <summary>
	/// Polls the queue on each physics step, so a waiting action starts on the first step after the
	/// previous one completes. The subclass hook runs afterwards.
	/// </summary>
	internal void FixedUpdate()
	{
		processPushPopActions();
		fixedUpdate();
	}
	
	/// <summary>
	/// With isIn true, bgTr and animTrs are first placed 1.5 screen widths to the right (converted
	/// to UI units by pixelSizeAdjustment), animTrs also turned -90°, and then tween back by the
	/// same relative amounts. With isIn false, they tween 1.5 widths left and +90°, leaving the
	/// screen.
	/// </summary>
	protected virtual void doPush(bool isIn, float delay)
	{
		if (isIn)
		{
			// Ends the action: clearing currentPushPopAction lets the queue advance, clearing
			// longestTween unlocks input, and then the pushed hook runs.
			Action<AbstractGoTween> pushedMsg = delegate(AbstractGoTween tweenObj) {
				currentPushPopAction = null;
				longestTween = null;
				pushed(isIn);
			};
			
			if (bgTr != null)
			{
				// The offset is applied first and the relative tween then subtracts the same
				// amount, so the background ends where it began.
				bgTr.localPosition += new Vector3(Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0);
				longestTween = Go.to(bgTr, animDuration,
				                     new GoTweenConfig().setDelay(delay)
				                     .setEaseType(GoEase.CubicOut)
				                     .localPosition(new Vector3(-Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
				                    .setIterations(1));
			}
			
			if (animTrs.Length > 0)
			{
				GoTweenConfig goTweenConfig = new GoTweenConfig().setEaseType(GoEase.CubicOut)
					.localEulerAngles(new Vector3(0, 0, 90), true)
					.localPosition(new Vector3(-Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
					.setIterations(1);
				
				GoTweenFlow goTweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
				goTweenFlow.autoRemoveOnComplete = true;
				
				float d = delay;
				foreach (Transform tr in animTrs)
				{
					// The transform is pre-rotated and pre-offset so that the relative tween below
					// brings it back to its original pose.
					tr.localEulerAngles += new Vector3(0, 0, -90);
					tr.localPosition += new Vector3(Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0);
					
					GoTween t = new GoTween(tr, animDuration, goTweenConfig);
					goTweenFlow.insert(d, t);
					d += animInterval;
		
				}
				goTweenFlow.play();
				
				// The last tween in the flow starts at delay + (n - 1) × animInterval and ends
				// animDuration later, never before the background tween. Assigning the flow here,
				// after the background, gives the completion handler to whichever finishes last.
				longestTween = goTweenFlow;
			}
			
			if (longestTween != null)
			{
				longestTween.setOnCompleteHandler(pushedMsg);
			}
			else
			{
				// With nothing to animate, the action completes synchronously.
				pushedMsg(null);
			}
		}
		else
		{
			Action<AbstractGoTween> pushedMsg = delegate(AbstractGoTween tweenObj) {
				currentPushPopAction = null;
				longestTween = null;
				pushed(isIn);
			};
			
			float d = 0;
			if (animTrs.Length > 0)
			{
				GoTweenConfig goTweenConfig = new GoTweenConfig().setEaseType(GoEase.CubicIn)
					.localEulerAngles(new Vector3(0, 0, 90), true)
					.localPosition(new Vector3(-Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
					.setIterations(1);
				
				GoTweenFlow goTweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
				goTweenFlow.autoRemoveOnComplete = true;
				
				foreach (Transform tr in animTrs)
				{
					GoTween t = new GoTween(tr, animDuration, goTweenConfig);
					goTweenFlow.insert(d, t);
					d += animInterval;
				}
				goTweenFlow.play();
				
				longestTween = goTweenFlow;
			}
			
			if (bgTr != null)
			{
				// The background starts at the last item's start time, so it ends together with
				// that item. With 3 items and a 0.2 s interval, d is 0.6 and the background waits
				// 0.4 s. Because it is assigned last, it receives the completion handler.
				longestTween = Go.to(bgTr, animDuration,
				                     new GoTweenConfig().setDelay(d - animInterval)
				                     .setEaseType(GoEase.CubicIn)
				                     .localPosition(new Vector3(-Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
				                    .setIterations(1));
			}
			
			if (longestTween != null)
			{
				longestTween.setOnCompleteHandler(pushedMsg);
			}
			else
			{
				pushedMsg(null);
			}
		}
	}
	
	/// <summary>
	/// Mirrors doPush. Pop in tweens right by 1.5 widths and -90°, undoing the relative left and
	/// +90° moves of push out. Pop out sends the items off to the right the same way and then
	/// closes the widget. animTrs are walked in reverse, so the last one moves first.
	/// </summary>
	protected virtual void doPop(bool isIn, float delay)
	{
		if (isIn)
		{
			Action<AbstractGoTween> poppedMsg = delegate(AbstractGoTween tweenObj) {
				currentPushPopAction = null;
				longestTween = null;
				popped(isIn);
			};
			
			if (bgTr != null)
			{
				longestTween = Go.to(bgTr, animDuration,
				                     new GoTweenConfig().setDelay(delay)
				                     .setEaseType(GoEase.CubicOut)
				                     .localPosition(new Vector3(Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
				                    .setIterations(1));
			}
		
			if (animTrs.Length > 0)
			{
				GoTweenConfig goTweenConfig = new GoTweenConfig().setEaseType(GoEase.CubicOut)
					.localEulerAngles(new Vector3(0, 0, -90), true)
					.localPosition(new Vector3(Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
					.setIterations(1);
				
				GoTweenFlow goTweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
				goTweenFlow.autoRemoveOnComplete = true;
				
				float d = delay;
				for (int i = animTrs.Length - 1; i >= 0; --i)
				{
					Transform tr = animTrs[i];
					GoTween t = new GoTween(tr, animDuration, goTweenConfig);
					goTweenFlow.insert(d, t);
					d += animInterval;
				}
				goTweenFlow.play();
				
				longestTween = goTweenFlow;
			}
		
			if (longestTween != null)
			{
				longestTween.setOnCompleteHandler(poppedMsg);
			}
			else
			{
				poppedMsg(null);
			}
		}
		else
		{
			Action<AbstractGoTween> poppedMsg = delegate(AbstractGoTween tweenObj) {
				currentPushPopAction = null;
				longestTween = null;
				popped(isIn);
				// The widget is destroyed only after the exit animation and the popped hook have
				// run.
				closing();
			};
			
			float d = delay;
			if (animTrs.Length > 0)
			{
				GoTweenConfig goTweenConfig = new GoTweenConfig().setEaseType(GoEase.CubicIn)
					.localEulerAngles(new Vector3(0, 0, -90), true)
					.localPosition(new Vector3(Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
					.setIterations(1);
		
				GoTweenFlow goTweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
				goTweenFlow.autoRemoveOnComplete = true;
				
				for (int i = animTrs.Length - 1; i >= 0; --i)
				{
					Transform tr = animTrs[i];
					GoTween t = new GoTween(tr, animDuration, goTweenConfig);
					goTweenFlow.insert(d, t);
					d += animInterval;
				}
				goTweenFlow.play();
				
				longestTween = goTweenFlow;
			}
			
			if (bgTr != null)
			{
				longestTween = Go.to(bgTr, animDuration,
				                     new GoTweenConfig().setDelay(d - animInterval)
				                     .setEaseType(GoEase.CubicIn)
				                     .localPosition(new Vector3(Screen.width * uiRoot.pixelSizeAdjustment * 1.5f, 0, 0), true)
				                    .setIterations(1));
			}
			
			if (longestTween != null)
			{
				longestTween.setOnCompleteHandler(poppedMsg);
			}
			else
			{
				poppedMsg(null);
			}
		}
	}
	
	/// <summary>
	/// Runs at most one action. It returns at once while one is in progress; otherwise it dequeues
	/// the oldest request and dispatches it to doPush or doPop.
	/// </summary>
	protected void processPushPopActions()
	{
		if (currentPushPopAction == null)
		{
			if (pushPopActionsQueue.Count > 0)
			{
				currentPushPopAction = pushPopActionsQueue.Dequeue();
				switch (currentPushPopAction.action)
				{
				case PushPopAction.EAction.PUSH:
					doPush(currentPushPopAction.isIn, currentPushPopAction.delay);
					break;
				case PushPopAction.EAction.POP:
					doPop(currentPushPopAction.isIn, currentPushPopAction.delay);
					break;
				default:
					Debug.LogError("Unknown PushPopAction: " + currentPushPopAction.action);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Breadth-first walk over this transform and all its descendants, assigning the camera to each
	/// UIAnchor found.
	/// </summary>
	private void setupUICamera(UICamera uiCamera)
	{
		Queue<Transform> q = new Queue<Transform>();
		q.Enqueue(transform);
		while (q.Count > 0)
		{
			Transform tr = q.Dequeue();
			UIAnchor uiAnchor = tr.GetComponent<UIAnchor>();
			if (uiAnchor != null)
			{
                uiAnchor.uiCamera = uiCamera.cachedCamera;
			}
			foreach (Transform childTr in tr)
			{
				q.Enqueue(childTr);
			}
		}
	}
	
	private void hideUILoading()
	{
		if (MoeOfLegends.Util.gameMan.loadingPanel != null && MoeOfLegends.Util.gameMan.loadingPanel)
		{
			MoeOfLegends.Util.gameMan.loadingPanel.uiLoading.CachedGo.SetActive(false);
		}
	}
	
	/// <summary>
	/// One queued request: PUSH or POP, whether it animates in or out, and its start delay.
	/// </summary>
	protected sealed class PushPopAction
	{
		public enum EAction
		{
			PUSH,
			POP,
		};
		
		public EAction action;
		public bool isIn;
		public float delay;
		
		public PushPopAction(EAction action, bool isIn, float delay)
		{
			this.action = action;
			this.isIn = isIn;
			this.delay = delay;
		}
	}
}
