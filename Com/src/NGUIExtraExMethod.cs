/*
 * Extension methods that read an NGUIExtraButton's UserData through success and fallback
 * callbacks, and arrange the tabs of an NGUIExtraTab. Tab helpers either show one tab in the first
 * slot or hide chosen tabs and re-space the visible ones.
 */
using System;
using System.Linq;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;

	public static partial class NGUIExtraExMethod{
		/// <summary>
		/// Value-type variant: onComplete gets the unboxed value only when UserData holds a T1,
		/// otherwise onLost supplies the result.
		/// </summary>
		public static T2 UserDataTryConvert<T1,T2>(this NGUIExtraButton obj,Func<T1,T2> onComplete,Func<T2> onLost) where T1:struct
		{
			if(obj.UserData is T1)
				return onComplete((T1)obj.UserData);
			return onLost();
		}

		/// <summary>
		/// Only this overload checks for a null button; a non-null button whose UserData is not a T
		/// returns null rather than calling onLost.
		/// </summary>
		public static T UserDataTryAs<T>(this NGUIExtraButton obj,Func<T> onLost) where T:class
		{
			if(obj==null)
				return onLost();
			else
				return obj.UserData as T;
		}

		public static T2 UserDataTryAs<T1,T2>(this NGUIExtraButton obj,Func<T1,T2> onComplete,Func<T2> onLost)where T1:class
		{
			if(obj.UserData is T1) 
   				return onComplete(obj.UserData as T1);
			return onLost();
		}
		
		
		
	public static void soloDisplay(this NGUIExtraTab tab,int inx)
	{
		Array.ForEach(tab.tabs,m=>m.gameObject.SetActive(false));
		// The chosen tab takes the first tab's position, so it always appears in the first slot.
		tab.tabs[inx].gameObject.SetActive(true);
		tab.tabs[inx].transform.localPosition = tab.tabs[0].transform.localPosition;
	}

	public static void basedOnHideResetDisplay(this NGUIExtraTab tab,int[] hideInxArr=null,float spacing=-1)
	{
		if(tab.tabs.Length<2)
			return ;

		if(hideInxArr!=null)
			Array.ForEach(hideInxArr,m=>tab.tabs[m].CachedGo.SetActive(false));

		// A spacing of -1 means use the x gap between the first two tabs, e.g. x 0 and 120 gives
		// 120.
		spacing=spacing==-1?tab.tabs[1].transform.localPosition.x-tab.tabs[0].transform.localPosition.x:spacing;

		SafeLinq.Where(tab.tabs,m=>m.CachedGo.activeSelf).PositionSort(0,tab.tabs[0].transform.localPosition.x,spacing);
	}
}
