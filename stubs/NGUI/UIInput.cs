// Part of the NGUI replacement: stands in for NGUI's UIInput (a text field shown through its
// label; onChange and onSubmit run with UIInput.current set). UICamera.Type types into it.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }
	public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The input whose onChange/onSubmit is running.</summary>
	public static UIInput current;
	/// <summary>The input that has the focus.</summary>
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public KeyboardType keyboardType = KeyboardType.Default;
	public Validation validation = Validation.None;
	public int characterLimit = 0;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue;
	[SerializeField] string mDefaultText;
	Color mDefaultColor = Color.white;
	bool mDoInit = true;

	/// <summary>Text shown while the input is empty (the label's text at start by default).</summary>
	public string defaultText
	{
		get { if (mDoInit) Init(); return mDefaultText ?? ""; }
		set
		{
			if (mDoInit) Init();
			mDefaultText = value;
			UpdateLabel();
		}
	}

	/// <summary>The typed text. Setting it updates the label and runs onChange when it changes.</summary>
	public string value
	{
		get
		{
			if (mDoInit) Init();
			return mValue ?? "";
		}
		set
		{
			if (mDoInit) Init();
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value) { if (isSelected) UICamera.selectedObject = null; }
			else UICamera.selectedObject = gameObject;
		}
	}

	/// <summary>Takes the default text and colour from the label, once there is a label.</summary>
	void Init()
	{
		if (label == null) return;
		mDoInit = false;
		if (string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
		mDefaultColor = label.color;
		if (!string.IsNullOrEmpty(mValue)) UpdateLabel();
	}

	protected virtual void Awake() { if (mDoInit) Init(); }

	protected virtual void OnDisable()
	{
		if (selection == this) UICamera.selectedObject = null;
	}

	/// <summary>Focus follows UICamera.selectedObject.</summary>
	protected virtual void OnSelect(bool isSelected)
	{
		if (isSelected) selection = this;
		else if (selection == this) selection = null;
		UpdateLabel();
	}

	/// <summary>Shows the value (masked for passwords) or, when empty, the default text.</summary>
	public void UpdateLabel()
	{
		if (label == null) return;
		if (mDoInit) Init();
		string v = mValue ?? "";
		if (string.IsNullOrEmpty(v) && selection != this)
		{
			label.text = mDefaultText ?? "";
			label.color = mDefaultColor;
		}
		else
		{
			label.text = inputType == InputType.Password ? new string('*', v.Length) : v;
			label.color = selection == this ? activeTextColor : mDefaultColor;
		}
	}

	/// <summary>What typing the text would leave: characters the validation refuses are dropped
	/// and the character limit is applied.</summary>
	public string Validate(string text)
	{
		if (text == null) return "";
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			if (characterLimit > 0 && sb.Length >= characterLimit) break;
			char c = Validate(sb.ToString(), sb.Length, text[i]);
			if (c != 0) sb.Append(c);
		}
		return sb.ToString();
	}

	protected char Validate(string text, int pos, char ch)
	{
		switch (validation)
		{
			case Validation.None:
				return ch;
			case Validation.Integer:
				if (ch >= '0' && ch <= '9') return ch;
				if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
				return (char)0;
			case Validation.Float:
				if (ch >= '0' && ch <= '9') return ch;
				if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
				if (ch == '.' && !text.Contains(".")) return ch;
				return (char)0;
			case Validation.Alphanumeric:
				return char.IsLetterOrDigit(ch) && ch < 128 ? ch : (char)0;
			case Validation.Username:
				if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
				return (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') ? ch : (char)0;
			case Validation.Name:
				if (char.IsLetter(ch)) return (pos == 0 || text[pos - 1] == ' ') ? char.ToUpperInvariant(ch) : ch;
				if (ch == ' ' && pos > 0 && text[pos - 1] != ' ') return ch;
				return (char)0;
		}
		return ch;
	}

	/// <summary>Replaces the text as the player's typing does (validated, limited, onChange).</summary>
	public void TypeText(string text) { value = Validate(text); }

	/// <summary>Enter: runs onSubmit.</summary>
	public void Submit()
	{
		if (!EventDelegate.IsValid(onSubmit)) return;
		UIInput prev = current;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = prev; }
	}

	public void RemoveFocus() { isSelected = false; }

	protected void ExecuteOnChange()
	{
		if (!EventDelegate.IsValid(onChange)) return;
		UIInput prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}
