/*
 * Base for dialog and panel widgets, adding nested show/hide state, enable propagation, child
 * lookup, delayed showing and panel depth changes. pushVisibleFlag and popVisibleFlag save and
 * restore the GameObject's active state on a stack, so calls must be balanced. Setting Enable
 * walks the hierarchy breadth-first and pushes the flag onto controls, handing each nested
 * sub-widget's subtree to that widget. setupDepth walks every descendant panel the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoeOfLegends;

[AddComponentMenu("NGUIExtra/SubWidget")]
public class NGUIExtraSubWidget : NGUIExtraComponent
{
	#region private logic
	private readonly Stack<bool> visibleFlagStack = new Stack<bool>();
	#endregion
	#region public method 
	public void pushVisibleFlag(bool isShow)
	{
		visibleFlagStack.Push(CachedGo.activeSelf);
		CachedGo.SetActive(isShow);
	}
	public void popVisibleFlag()
	{
		// Stack<T>.Pop throws InvalidOperationException on an empty stack, so each pop needs an
		// earlier push.
		bool isShow = visibleFlagStack.Pop();
		CachedGo.SetActive(isShow);
	}
	#endregion

	#region enable/disable
	protected bool enable = true;
	
	public bool Enable
	{
		get
		{
			return enable;
		}
		set
		{
			enable = value;
			_onEnableChanged();
		}
	}
	
	private void _onEnableChanged()
	{
		Queue<Transform> nodeQueue = new Queue<Transform>();
		nodeQueue.Enqueue(this.transform);
		while ( nodeQueue.Count > 0 )
		{
			Transform t = nodeQueue.Dequeue();
			var c = t.GetComponent<NGUIExtraControl>();
			if ( c != null ) {
				c.Enable = this.enable;
			}
			var w = t.GetComponent<NGUIExtraSubWidget>();
			// This widget is the first node visited, so its children are queued; a nested
			// sub-widget is not entered, because its own setter spreads the flag through its
			// subtree.
			if ( w != null && !w.Equals(this) )
			{
				w.Enable = this.enable; 
			} else {
				foreach (Transform node in t) {
					nodeQueue.Enqueue(node);
				}
			}
		}
	}
	#endregion enable/disable
	public T getChildControl< T >(string name, int mode = 0, Transform root = null, bool isOptional = false) where T : Component
	{
		// Missing nodes and components return null; errors are logged only when isOptional is
		// false.
		Transform childControl = Util.getChildBone( (root == null) ? cachedTr : root, name, mode );
		if (childControl != null)
		{
			T controlObj = childControl.GetComponent<T>();
			if (controlObj == null && !isOptional)
			{
				Debug.LogError("Can't find \"" + name + "\" as " + typeof(T).Name + ".");
			}
			return controlObj;
		}
		if (!isOptional)
		{
			Debug.LogError("Can't find \"" + name + "\".");
		}
		return null;
	}

	public void showChildren(bool isShow, float delay = 0f)
	{
		if (delay <= float.Epsilon) {
			showChildrenImpl(isShow, delay);
		} else {
			// Unity can't start a coroutine on an inactive GameObject, so a delayed request is
			// dropped while the widget is inactive.
			if( CachedGo.activeInHierarchy ) {
				StartCoroutine(delayShowChildren(isShow, delay));
			}
		}
	}

	private IEnumerator delayShowChildren(bool isShow, float delay) {
		if (delay > float.Epsilon) {
			yield return new WaitForSeconds(delay);
		}
		showChildrenImpl(isShow, delay);
	}

	/// <summary>
	/// Only direct children are toggled; the widget's own active state is left as it is.
	/// </summary>
	private void showChildrenImpl(bool isShow, float delay) {

		for (int i = 0, count = CachedTr.childCount; i < count; ++i)
		{
			CachedTr.GetChild(i).gameObject.SetActive(isShow);
		}
	}

	#region delay show
	protected IEnumerator delayVisible(bool show, float time)
	{
		yield return new WaitForSeconds(time);
		gameObject.SetActive(show);
	}
	#endregion
	#region protected method 
	protected override void initialize()
	{
		base.initialize();
	}
	
	protected override void terminate()
	{
		base.terminate();
	}
	#endregion
	#region internal method
	/// <summary>
	/// Make this widget rendered over another or under another.
	/// </summary>
	/// <param name="depth">Depth. if depth > 0 will be rendered over.</param>
	/// <param name="isRelative">If set to <c>true</c> is relative.</param>
	protected void setupDepth(int depth, bool isRelative = true)
	{
		Queue<Transform> nodeQueue = new Queue<Transform>();
		nodeQueue.Enqueue(this.transform);
		while ( nodeQueue.Count > 0 )
		{
			Transform t = nodeQueue.Dequeue();
			var panel = t.GetComponent<UIPanel>();
			if (panel != null)
			{
				if (isRelative)
				{
					panel.depth += depth;
				}
				else
				{
					panel.depth = depth;
				}
				// The z offset uses the panel's new depth: relative +2 on depth 3 gives depth 5
				// and moves the panel 50 units back on z.
				t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, t.localPosition.z - panel.depth * 10);
			}

			foreach (Transform node in t) {
				nodeQueue.Enqueue(node);
			}
		}
		
	}
	#endregion
}
