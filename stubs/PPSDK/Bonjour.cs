// Stand-in for the PP Assistant SDK bridge (Bonjour) and the Platform flag it raises. Its login view
// is a plain root object "PP Login View" with the input "input_account": the account typed there
// (or set in Bonjour.account) signs in at once, and the answer goes to the PpMan
// GameObject as the native side's UnitySendMessage did. Payment always fails here: every
// exchangeGoods answers unpaid, unless a test's own code set answerPaidForTest just before.
using System;
using UnityEngine;

public static class Bonjour
{
	/// <summary>
	/// Name of the GameObject the native side sends its callbacks to. When none has it, the first
	/// live component whose type is named PpMan receives them.
	/// </summary>
	public static string receiverName = "PpMan";

	static string typedAccount, signedInAccount;
	static GameObject loginView;
	static bool receiverMissingReported;

	// EngineLoop.Reset starts the program afresh: the SDK forgets its session and the test hook.
	static Bonjour()
	{
		EngineLoop.Resetting += () =>
		{
			typedAccount = signedInAccount = null;
			loginViewOpen = answerPaidForTest = receiverMissingReported = false;
			Platform.IsReady = false;
		};
	}

	/// <summary>Whether the login view is up, waiting for an account.</summary>
	public static bool loginViewOpen { get; private set; }

	/// <summary>
	/// The account typed into the PP login view. While the view is up, setting it signs in; when it is
	/// already set, showLoginView signs in at once.
	/// </summary>
	public static string account
	{
		get { return typedAccount; }
		set
		{
			typedAccount = value;
			if (loginViewOpen && !string.IsNullOrEmpty(value)) signIn();
		}
	}

	/// <summary>The token the sign-in of an account hands back (the login data sent to the game server).</summary>
	public static string tokenFor(string account) { return "pp:" + account; }

	/// <summary>
	/// Test hook, set by no start path or setting: the next exchangeGoods answers paid, once.
	/// </summary>
	public static bool answerPaidForTest;

	/// <summary>The answer to each exchangeGoods: the bill number, and whether it was paid.</summary>
	public static event Action<string, bool> exchangeAnswered;

	public static void showLoginView()
	{
		loginViewOpen = true;
		if (!string.IsNullOrEmpty(typedAccount)) { signIn(); return; }
		if (loginView == null)
		{
			loginView = new GameObject("PP Login View");
			GameObject input = new GameObject("input_account");
			input.transform.parent = loginView.transform;
			UIInput field = input.AddComponent<UIInput>();
			EventDelegate.Add(field.onSubmit, () => account = UIInput.current.value);
		}
	}

	static void signIn()
	{
		loginViewOpen = false;
		if (loginView != null) UnityEngine.Object.Destroy(loginView);
		signedInAccount = typedAccount;
		send("U3D_loginCallBack", tokenFor(signedInAccount));
	}

	/// <summary>1 while an account is signed in, else 0.</summary>
	public static int PPLoginState() { return signedInAccount != null ? 1 : 0; }

	/// <summary>Signs out quietly (the game logs out by itself after calling this); the next showLoginView asks for an account again.</summary>
	public static void PPlogout() { signedInAccount = typedAccount = null; }

	/// <summary>The PP user centre has nothing to act on here; the session stays as it is.</summary>
	public static void showCenterView() { Debug.Log("PP SDK: user centre shown for " + (signedInAccount ?? "nobody")); }

	public static void exchangeGoods(double price, string billNo, string title, string roleId, int zoneId)
	{
		bool paid = answerPaidForTest;
		answerPaidForTest = false;
		Debug.Log("PP SDK: bill " + billNo + " (" + title + ", " + price + ") answered " + (paid ? "paid" : "unpaid"));
		if (exchangeAnswered != null) exchangeAnswered(billNo, paid);
	}

	/// <summary>
	/// The SDK's start-up check, which the native side answered with U3D_ppVerifyingUpdatePassCallBack
	/// (PpMan then sets Platform.IsReady). It is sent once a receiver exists.
	/// </summary>
	internal static void reportUpdateCheckPassed() { send("U3D_ppVerifyingUpdatePassCallBack", null); }

	static void send(string method, string arg)
	{
		GameObject go = GameObject.Find(receiverName);
		if (go == null)
		{
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			{
				var mb = o as MonoBehaviour;
				if (mb != null && mb.GetType().Name == "PpMan") { go = mb.gameObject; break; }
			}
		}
		if (go == null)
		{
			if (!receiverMissingReported) Debug.LogWarning("PP SDK: no " + receiverName + " object receives " + method + ".");
			receiverMissingReported = true;
			return;
		}
		if (arg == null) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Whether the platform SDK has finished its start-up check.</summary>
public static class Platform
{
	static bool isReady;

	/// <summary>While false, reading it lets the SDK report its start-up check to PpMan, which sets it.</summary>
	public static bool IsReady
	{
		get
		{
			if (!isReady) Bonjour.reportUpdateCheckPassed();
			return isReady;
		}
		set { isReady = value; }
	}
}
