/*
 * Runs a digit keypad dialog that builds a number in a label and hands it to an OK callback.
 * initialize finds the title, the input label and the buttons under the dialog by name, wires
 * their click handlers and tags each digit button with its digit as UserData. setup must run after
 * that lookup, because it writes user data onto okBtn and closeBtn. The OK callback receives the
 * dialog itself, so it reads finalNumber to get the entered value.
 */
using UnityEngine;
using System;

public class NGUIExtraNoticeNumber : NGUIExtraSubWidget 
{
	#region public widget
	public UILabel titleLab;
	public UILabel inputLab;
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton okBtn;
	public NGUIExtraButton removeCharBtn;
	public NGUIExtraButton[] numberBtnArr;
	#endregion 

	#region private widget
	// Callbacks for buttons.
	private Action<NGUIExtraNoticeNumber, NGUIExtraControl> okBtnClickedCallback;
	private NGUIExtraNotice.ButtonCallback closeBtnClickedCallback;
	// Input max num;
	public int maxInputNum;
	#endregion

	#region private logic
	public bool isAutoClose;
	#endregion

	#region property
	/// <summary>
	/// Returns -1 when the label holds no valid int, such as an empty label or more digits than an
	/// int can hold; digits alone can never make a negative result.
	/// </summary>
	public int finalNumber {
		get {
			int num = -1;
			try {
				num = int.Parse(inputLab.text);
			} catch {

			}
			return num;
		}
	}
	#endregion

	#region public method 
	public void setup(string title, Action<NGUIExtraNoticeNumber, 
	                  NGUIExtraControl> onBtnOkClicked, object btnOkUserData, 
	                  NGUIExtraNotice.ButtonCallback onBtnCloseClicked, 
	                  object btnCloseUserData, int maxInputNum, bool isAutoClose = true)
	{
		this.maxInputNum = maxInputNum;
		this.isAutoClose = isAutoClose;
		okBtn.UserData = btnOkUserData;
		closeBtn.UserData = btnCloseUserData;
		this.okBtnClickedCallback = onBtnOkClicked;
		this.closeBtnClickedCallback = onBtnCloseClicked;

		titleLab.text = title;
	}
	#endregion

	#region inherit NGUIExtraSubWidget
	protected override void initialize() {
		base.initialize();

		titleLab = transform.FindAllChild<UILabel>("lab_title");
		inputLab = transform.FindAllChild<UILabel>("input_content");
		closeBtn = transform.FindAllChild<NGUIExtraButton>("btn_close");
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
		okBtn = transform.FindAllChild<NGUIExtraButton>("btn_ok");
		okBtn.clickCallbacks.Add(onBtnOkClicked);
		removeCharBtn = transform.FindAllChild<NGUIExtraButton>("remove_btn");
		removeCharBtn.clickCallbacks.Add(onRemoveBtnClicked);

		// Exactly ten buttons, btn_0 to btn_9, must exist, because each one is dereferenced
		// straight after lookup.
		numberBtnArr = new NGUIExtraButton[10];
		for (int i =0; i < 10; ++i) {
			numberBtnArr[i] = transform.FindAllChild<NGUIExtraButton>("btn_" + i);
			// The digit is boxed here and unboxed with an int cast in onNumberBtnClicked.
			numberBtnArr[i].UserData = i;
			numberBtnArr[i].clickCallbacks.Add(onNumberBtnClicked);
		}

		inputLab.text = string.Empty;
	}

	protected override void terminate()
	{
		base.terminate();
	}
	#endregion
	#region NGUIController method.

	public void onRemoveBtnClicked(NGUIExtraControl sender) {
		if (inputLab.text.Length == 0) {
			return;
		}
		inputLab.text = inputLab.text.LastRemove();
	}

	public void onNumberBtnClicked(NGUIExtraControl sender) {
		int result = (int)sender.UserData;
		inputLab.text = inputLab.text + result;

		// Extra digits are dropped: with maxInputNum 3, "123" plus 4 becomes "1234" and is trimmed
		// back to "123".
		if (inputLab.text.Length > this.maxInputNum) {
			inputLab.text = inputLab.text.Substring(0, maxInputNum);
		}
	}

	public void onBtnOkClicked(NGUIExtraControl sender)
	{
		if (okBtnClickedCallback != null)
		{
			okBtnClickedCallback(this, sender);
		}
		if (isAutoClose)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public void onBtnCloseClicked(NGUIExtraControl sender)
	{
		// Destroy takes effect at the end of the frame, so the callback below still runs while the
		// dialog exists.
		UnityEngine.Object.Destroy(gameObject);
		if (closeBtnClickedCallback != null)
		{
			closeBtnClickedCallback(sender);
		}
	}
	#endregion
}
