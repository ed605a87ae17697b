/*
 * A plus/minus stepper. The add and subtract buttons change value by one only when the matching
 * condition accepts the next value. After each click or reset, the label, the buttons' enabled
 * state and onValueUpdate are refreshed. The conditions come from reset, either as inclusive
 * bounds or as custom predicates.
 */
using UnityEngine;
using MoeOfLegends;
using System;

public sealed class NumberControllerWidget : NGUIExtraSubWidget
{
	int mValue;
	/// <summary>
	/// Setting value directly refreshes neither the label, the buttons nor onValueUpdate; use reset
	/// for that.
	/// </summary>
	public int value
	{
		get { return mValue; }
		set { mValue = value; }
	}
	public NGUIExtraButton subBtn;
	public NGUIExtraButton addBtn;
	public UILabel numberLab;
	/// <summary>
	/// Tested against value + 1; null means adding is never blocked.
	/// </summary>
	Func<int, bool> addCondDg;
	Func<int, bool> subCondDg;
	public Action<int> onValueUpdate;

    // Use this for initialization
    protected override void initialize ()
    {
		base.initialize();
		//if widget is NOT binded yet,try to find it
		if (subBtn == null)
			subBtn = getChildControl<NGUIExtraButton>("btn_sub");
		subBtn.clickCallbacks.Add(onSubBtnClicked);
		//if widget is NOT binded yet,try to find it
		if (addBtn == null)
			addBtn = getChildControl<NGUIExtraButton>("btn_add");
		addBtn.clickCallbacks.Add(onAddBtnClicked);
		//if widget is NOT binded yet,try to find it
		if (numberLab == null)
			numberLab = getChildControl<UILabel>("lab_number");
		
    }
	
    protected override void starting ()
    {
		base.starting();
    }

	protected override void terminate()
	{
		base.terminate();
	}

	public void reset(int value)
	{
		reset(value, null, null);
	}
	public void reset(int value, int maximum, int minumum)
	{
		// Bounds are inclusive, and the starting value itself is not checked. For example,
		// reset(10, 10, 0) shows 10 with add disabled, since 11 > 10, and subtract enabled, since
		// 9 >= 0.
		reset(value, c => c <= maximum, c => c >= minumum);
	}
	public void reset(int value, Func<int, bool> addCond, Func<int, bool> subCond)
	{
		this.value = value;
		this.addCondDg = addCond;
		this.subCondDg = subCond;

		if (numberLab != null)
			numberLab.text = value.ToString();

		refreshBtnActive();
	}

	/// <summary>
	/// Each button is enabled when its condition accepts the value one step away, so a button is
	/// disabled as soon as pressing it would be refused.
	/// </summary>
	void refreshBtnActive()
	{
		var nextValue = value;

		if (addBtn != null)
			addBtn.Enable = addCondDg == null || addCondDg(++nextValue);

		nextValue = value;
		if (subBtn != null)
			subBtn.Enable = subCondDg == null || subCondDg(--nextValue);

		if (numberLab != null)
			numberLab.text = value.ToString();

		if (onValueUpdate != null)
			onValueUpdate(value);
	}
	

	 void onSubBtnClicked(NGUIExtraControl sender)
	{
		var nextValue = value;
		// The condition is checked here as well, not only through the button's enabled state.
		if (subCondDg == null || subCondDg(--nextValue))
			value--;
		
		refreshBtnActive();
	}

	 void onAddBtnClicked(NGUIExtraControl sender)
	{
		var nextValue = value;
		if (addCondDg == null || addCondDg(++nextValue))
			value++;
		
		refreshBtnActive();
	}
}
