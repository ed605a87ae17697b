/*
 * Shows a modal text-input dialog with a title, a message and a single input field. setup stores
 * the OK and close callbacks with their user data and fills the labels, the placeholder and the
 * input mode. The button handlers pass the stored user data and the field's current value to the
 * callbacks, then destroy the dialog.
 */
using System.Reflection;
using UnityEngine;
using System;

public class NGUIExtraNoticeInput : NGUIExtraSubWidget
{
	#region public widget
	public UILabel titleLab;
	public UILabel messageLab;
	public UIInput inputTxt;
	#endregion
	#region private logic
	// Callbacks for buttons.
	private event NGUIExtraNotice.InputButtonCallback onBtnOkClickedE;
	private event NGUIExtraNotice.InputButtonCallback onBtnCloseClickedE;
	// User data.
	private object okUserData = null;
	private object closeUserData = null;

	private bool isAutoClose = true;
	#endregion
	#region public method 
	/// <summary>
	/// Values are stored before any widget is touched, so the callbacks are set even when a widget
	/// reference is null.
	/// </summary>
	public void setup(string msg, string title, string input, string tooltip, bool isNumOnly, NGUIExtraNotice.InputButtonCallback onBtnOkClicked, object btnOkUserData, NGUIExtraNotice.InputButtonCallback onBtnCloseClicked, object btnCloseUserData, bool isAutoClose = true)
	{
		this.onBtnOkClickedE = onBtnOkClicked;
		this.okUserData = btnOkUserData;
		this.onBtnCloseClickedE = onBtnCloseClicked;
		this.closeUserData = btnCloseUserData;
		this.isAutoClose = isAutoClose;

		if (titleLab != null)
		{
			titleLab.text = title;
		}
		if (messageLab != null)
		{
			messageLab.text = msg;
		}
		if (inputTxt != null)
		{
			//set tooltip
			var defaultTextType = inputTxt.GetType().GetField("mDefaultText");
			if (defaultTextType != null)
			{
				defaultTextType.SetValue(inputTxt, tooltip);
			}
			inputTxt.label.text = tooltip;

			// Numeric mode switches to the number pad and integer validation and is never switched
			// back for this instance.
			if (isNumOnly)
			{
				inputTxt.keyboardType = UIInput.KeyboardType.NumberPad;
				inputTxt.validation = UIInput.Validation.Integer;
			}
			inputTxt.value = input;
		}
	}
	#endregion
	#region inherit NGUIExtraSubWidget
	protected override void initialize() {
		base.initialize();
	}

	protected override void terminate()
	{
		base.terminate();
	}
	#endregion
	#region NGUIController method.
	public void onBtnOkClicked()
	{
		if (onBtnOkClickedE != null)
		{
			onBtnOkClickedE(okUserData, inputTxt.value);
		}
        // With isAutoClose false the dialog stays open after OK; the callback or the owner must
        // close it.
        if (isAutoClose)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
	}

	public void onBtnCloseClicked()
	{
        if (onBtnCloseClickedE != null)
		{
            onBtnCloseClickedE(closeUserData, inputTxt.value);
		}
		// Close always destroys the dialog, whatever isAutoClose holds.
		UnityEngine.Object.Destroy(gameObject);
	}
	#endregion
}
