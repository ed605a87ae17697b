/*
 * Runs the login screen's intro, login and exit animations, and hands the login result to the
 * logging-in panel. Unity lifecycle hooks resolve child widgets and start the side background
 * tweens. Tween and animator finish callbacks then drive the sequence through a handful of boolean
 * flags: background, then logo, then login button, then the server list, notice, change-account
 * and audio elements. A successful platform login plays an effect whose close callback reverses
 * the backgrounds. Its open callback shows the logging-in panel with the stored login data and
 * destroys this widget.
 */
using MoeOfLegends;
using UnityEngine;

public sealed class LoginPanel2 : NGUIExtraWidget
{
    public GameObject loginPanel;
    public GameObject registerPanel;
    public GameObject serverlistPanel;
    public UILabel accountLab;
	public NGUIExtraButton loginPanelLoginBtn;
	public NGUIExtraButton registerPanelLoginBtn;
	public NGUIExtraButton quickLoginBtn;
	public NGUIExtraButton changeAccountBtn;
    public UIInput usernameLab;
    public UIInput passwordLab;
	public UIToggle agreeTog;
    public TweenScale logoTweenScale;
    public TweenPosition loginTweenPosition;
    public TweenPosition loginServerListTweenPosition;
    public TweenPosition noticeTw;
    public TweenPosition loginChangeAccountTweenPosition;
    public TweenPosition loginAudioTweenPosition;
    public TweenPosition rightBackgroundTweenPosition;
    public TweenPosition leftBackgroundTweenPosition;
    public NGUIExtraControl togAudio;
    public Animator loginEffect;
    public GameObject loginEffectObj;
    public UILabel descLab;

    /// <summary>
    /// Stays true until the quick or register path for a new user, or the change-account tween
    /// finishing, clears it. While true, a finished background tween replays the logo intro instead
    /// of starting the exit.
    /// </summary>
    private bool isInit = true;
    /// <summary>
    /// Set when the background tween finishes with isInit false. It makes onFinishedLogo and
    /// onFinishedLogin hide elements instead of animating them in.
    /// </summary>
    private bool isOnlogin = false;
    private bool isChangeAccount = false;
    /// <summary>
    /// True when no last username is stored. It selects the branches that skip the login button's
    /// slide-in.
    /// </summary>
    private bool isNewCustom = false;
    private bool isPlayLoginEffect = false;
    /// <summary>
    /// The string passed back by PpMan.login. It is later forwarded to the logging-in panel.
    /// </summary>
    private string loginData;

    /// <summary>
    /// Each reference left unassigned in the inspector is looked up by child name, and its callback
    /// is wired only then. An inspector-assigned reference therefore gets no callback here.
    /// </summary>
    protected override void initialize() 
	{
        base.initialize();
        loginPanel.gameObject.SetActive(false);
        registerPanel.gameObject.SetActive(false);
        serverlistPanel.gameObject.SetActive(false);

        if (loginPanelLoginBtn == null)
        {
            loginPanelLoginBtn = getChildControl<NGUIExtraButton>("btn_llogin");
			loginPanelLoginBtn.clickCallbacks.Add(onBtnLLoginClicked);
			// The button stays unclickable until onFinishedLogin enables its collider, so it
			// cannot be pressed while it is still animating in.
			loginPanelLoginBtn.GetComponent<BoxCollider>().enabled = false;
            loginPanelLoginBtn.gameObject.SetActive(false);
        }

        if (registerPanelLoginBtn == null)
        {
			registerPanelLoginBtn = getChildControl<NGUIExtraButton>("btn_rlogin");
            registerPanelLoginBtn.clickCallbacks.Add(onBtnRLoginClicked);
        }

		if (quickLoginBtn == null)
        {
			quickLoginBtn = getChildControl<NGUIExtraButton>("btn_quick_login");
            quickLoginBtn.clickCallbacks.Add(onBtnQuickClicked);
        }

		if (changeAccountBtn == null)
        {
			changeAccountBtn = getChildControl<NGUIExtraButton>("btn_change_account");
            changeAccountBtn.clickCallbacks.Add(onBtnChangeAccountClicked);
        }

        if (logoTweenScale == null)
        {
            logoTweenScale = getChildControl<TweenScale>("spr_logo");
            logoTweenScale.SetOnFinished(onFinishedLogo);
            logoTweenScale.gameObject.SetActive(false);
        }


        if (loginTweenPosition == null)
        {
            // Resolves the same child as loginPanelLoginBtn, so this tween moves the login button
            // itself.
            loginTweenPosition = getChildControl<TweenPosition>("btn_llogin");
            loginTweenPosition.SetOnFinished(onFinishedLogin);
        }

        if (loginServerListTweenPosition == null)
        {
            loginServerListTweenPosition = getChildControl<TweenPosition>("class_list");
            loginServerListTweenPosition.gameObject.SetActive(false);
        }
        
        if (loginChangeAccountTweenPosition == null)
        {
            loginChangeAccountTweenPosition = getChildControl<TweenPosition>("login_panel_anim");
            loginChangeAccountTweenPosition.gameObject.SetActive(false);
            loginChangeAccountTweenPosition.SetOnFinished(onChangeAccountFinished);
        }

        if (loginAudioTweenPosition == null)
        {
            loginAudioTweenPosition = getChildControl<TweenPosition>("login_panel_anim_audio");
            loginAudioTweenPosition.gameObject.SetActive(false);
        }

        if (rightBackgroundTweenPosition == null)
        {
            rightBackgroundTweenPosition = getChildControl<TweenPosition>("spr_right_side");
            // Only the right background's finish is hooked. Both the forward and reverse plays of
            // the side backgrounds reach onBackgroundFinished through this one tween.
            rightBackgroundTweenPosition.SetOnFinished(onBackgroundFinished);
        }

        if (leftBackgroundTweenPosition == null)
        {
            leftBackgroundTweenPosition = getChildControl<TweenPosition>("spr_left_side");
        }

        if (togAudio == null)
        {
            togAudio = getChildControl<NGUIExtraControl>("tog_audio");
            togAudio.clickCallbacks.Add(onTogAudioClicked);
        }

        if (loginEffect == null)
        {
            loginEffect = getChildControl<Animator>("Logo");
            loginEffect.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationCloseComplete;
            loginEffect.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationOpenComplete;
        }

        if (descLab == null)
        {
            descLab = getChildControl<UILabel>("bottom_desc_static");
        }
    }

    protected override void starting()
    {
        base.starting();

        if (Util.settingMan.lastUsername != string.Empty)
        {
            // A stored name equal to the device identifier is treated as a device-based account
            // and shown as an empty label.
            accountLab.text = Util.settingMan.lastUsername != SystemInfo.deviceUniqueIdentifier ? Util.settingMan.lastUsername : string.Empty;
            isNewCustom = false;
        }
        else
        {
            isNewCustom = true;
        }

		if (string.IsNullOrEmpty(SystemInfo.deviceUniqueIdentifier))
			quickLoginBtn.gameObject.SetActive(false);

        serverlistPanel.gameObject.SetActive(true);
        registerPanel.gameObject.SetActive(false);
        loginPanel.gameObject.SetActive(false);
        // Starting these tweens begins the whole chain: when the right one finishes,
        // onBackgroundFinished shows the logo.
        rightBackgroundTweenPosition.PlayForward();
        leftBackgroundTweenPosition.PlayForward();
        togAudio.GetComponent<UIToggle>().value = Util.settingMan.enableAudio;
    }

	internal override void closing()
	{
		// The delay gives the object 0.1 seconds before it is destroyed.
		Destroy(CachedGo,0.1f);
	}

    // 登录背景层出现后
    private void onAnimationCloseComplete()
    {
        // Reversing the backgrounds here re-enters onBackgroundFinished. With isInit cleared by
        // then, it takes the exit branch.
        descLab.gameObject.SetActive(false);
        rightBackgroundTweenPosition.PlayReverse();
        leftBackgroundTweenPosition.PlayReverse();
    }

    // 背景层退出后
    private void onAnimationOpenComplete()
    {
        loginServerListTweenPosition.gameObject.SetActive(false);
        loginChangeAccountTweenPosition.gameObject.SetActive(false);
        loginAudioTweenPosition.gameObject.SetActive(false);
        // The logging-in panel is shown before this widget is destroyed, so loginData is still
        // available to pass on.
        callLogininFunction();
        Util.nguiExtraMan.destroyWidget(this);
    }

    // 按下audio按钮
    private void onTogAudioClicked(NGUIExtraControl sender)
    {
        Util.settingMan.enableAudio = togAudio.GetComponent<UIToggle>().value;
        Debug.Log(Util.settingMan.enableAudio);
    }

    // 按下快捷登录按钮
	private void onBtnQuickClicked(NGUIExtraControl sender)
    {
        // Reversing the backgrounds leads into onBackgroundFinished. Only a new user has isInit
        // cleared here; for a returning user the logo intro branch runs again.
        rightBackgroundTweenPosition.PlayReverse();
        leftBackgroundTweenPosition.PlayReverse();
        registerPanel.gameObject.SetActive(false);

        if (isNewCustom)
        {
            isInit = false;
        }

        isNewCustom = false;
    }

    // 按下登录元素LOGIN按钮
    private void onBtnLLoginClicked(NGUIExtraControl sender)
    {
		// The callback runs whenever the platform login reports back, and it always stores the
		// result first.
		PpMan.login(m=>
		{
			loginData = m;
			// If the button's tweener is still animating, the data is kept but the effect does not
			// start.
			if(loginPanelLoginBtn.GetComponent<UITweener>().enabled)
				return;
			loginTweenPosition.ResetToBeginning();
			loginTweenPosition.gameObject.SetActive(false);
			loginEffectObj.SetActive(true);
			isPlayLoginEffect = true;
			isInit = false;
			isNewCustom = false;
			isChangeAccount = false;
		});
    }

    // 按下注册元素LOGIN按钮
    private void onBtnRLoginClicked(NGUIExtraControl sender)
    {
        // The backgrounds are reversed only when both fields are non-empty; otherwise a notice is
        // shown and no state changes.
        if(!string.IsNullOrEmpty(usernameLab.value) && !string.IsNullOrEmpty(passwordLab.value))
        {
            rightBackgroundTweenPosition.PlayReverse();
            leftBackgroundTweenPosition.PlayReverse();
            registerPanel.gameObject.SetActive(false);

            if (isNewCustom)
            {
                isInit = false;
            }

            isNewCustom = false;
            isPlayLoginEffect = false;
        }
        else
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._(@"Please input your username and password."), Color.clear, Color.clear);
        }
    }
        
    // 按下切换用户按钮
	private void onBtnChangeAccountClicked(NGUIExtraControl sender)
	{
		// Switching accounts is handled entirely by the platform's own centre screen.
		PpMan.showCenter();
	}

    // Logo显示完毕后
    private void onFinishedLogo()
    {
        // A returning user sees the login button slide in, and its tween's finish calls
        // onFinishedLogin. A new user skips the slide and calls onFinishedLogin directly.
        if(!isNewCustom)
        {
            if(!isOnlogin)
            {
                loginPanelLoginBtn.gameObject.SetActive(true);
                loginTweenPosition.ResetToBeginning();
                loginTweenPosition.PlayForward();
            }
            else
            {
                loginTweenPosition.gameObject.SetActive(false);
            }
        }
        else
        {
            loginPanelLoginBtn.gameObject.SetActive(true);
            onFinishedLogin();
        }

    }

    // 登录按钮出现
    private void onFinishedLogin()
    {
		// Clickable from here on, whichever branch follows.
		loginPanelLoginBtn.GetComponent<BoxCollider>().enabled = true;
        // Four outcomes. First intro for a returning user: slide in the server list, notice,
        // change-account and audio elements. Exit without the effect: hide them. Change-account
        // mode: hide the button before login, or the elements after it. New user: show and slide
        // them in.
        if(!isNewCustom)
        {
            if (!isChangeAccount)
            {
                if (!isOnlogin)
                {
                    descLab.gameObject.SetActive(true);
                    loginServerListTweenPosition.gameObject.SetActive(true);
                    loginChangeAccountTweenPosition.gameObject.SetActive(true);
                    loginAudioTweenPosition.gameObject.SetActive(true);
                    noticeTw.gameObject.SetActive(true);
                    loginServerListTweenPosition.ResetToBeginning();
                    noticeTw.ResetToBeginning();
                    loginChangeAccountTweenPosition.ResetToBeginning();
                    loginAudioTweenPosition.ResetToBeginning();
                    loginServerListTweenPosition.PlayForward();
                    noticeTw.PlayForward();
                    loginChangeAccountTweenPosition.PlayForward();
                    loginAudioTweenPosition.PlayForward();
                }
                else if(!isPlayLoginEffect)
                {
                    loginServerListTweenPosition.gameObject.SetActive(false);
                    noticeTw.gameObject.SetActive(false);
                    loginChangeAccountTweenPosition.gameObject.SetActive(false);
                    loginAudioTweenPosition.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!isOnlogin)
                {
                    loginTweenPosition.gameObject.SetActive(false);
                }
                else
                {
                    loginServerListTweenPosition.gameObject.SetActive(false);
                    noticeTw.gameObject.SetActive(false);
                    loginChangeAccountTweenPosition.gameObject.SetActive(false);
                    loginAudioTweenPosition.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            loginServerListTweenPosition.gameObject.SetActive(true);
            noticeTw.gameObject.SetActive(true);
            loginChangeAccountTweenPosition.gameObject.SetActive(true);
            loginAudioTweenPosition.gameObject.SetActive(true);
            loginServerListTweenPosition.ResetToBeginning();
            noticeTw.ResetToBeginning();
            loginChangeAccountTweenPosition.ResetToBeginning();
            loginAudioTweenPosition.ResetToBeginning();
            loginServerListTweenPosition.PlayForward();
            noticeTw.PlayForward();
            // Unlike the other three elements, the change-account tween plays in reverse for a new
            // user.
            loginChangeAccountTweenPosition.PlayReverse();
            loginAudioTweenPosition.PlayForward();
            registerPanel.gameObject.SetActive(false);
            loginPanel.gameObject.SetActive(false);
        }
    }

    // 背景显示完毕后
    private void onBackgroundFinished()
    {
        // isInit true means the intro is still running. In that case the logo scales in, and a new
        // user is marked as changing account.
        if(isInit)
        {
            if(!isNewCustom)
            {
                isOnlogin = false;
                isChangeAccount = false;
                loginPanelLoginBtn.gameObject.SetActive(true);
                logoTweenScale.gameObject.SetActive(true);
                logoTweenScale.ResetToBeginning();
                logoTweenScale.PlayForward();
            }
            else
            {
                isOnlogin = false;
                // Marks a new user as changing account, so onFinishedLogin takes its
                // change-account branch once the logo finishes.
                isChangeAccount = true;
                loginPanelLoginBtn.gameObject.SetActive(true);
                logoTweenScale.gameObject.SetActive(true);
                logoTweenScale.ResetToBeginning();
                logoTweenScale.PlayForward();
            }
        }
        else
        {
            // Exit path: the login state is recorded first, the elements slide back out, and
            // onFinishedLogin then runs with isOnlogin true so they end up hidden.
            isOnlogin = true;
            loginChangeAccountTweenPosition.PlayReverse();
            loginAudioTweenPosition.PlayReverse();
            loginServerListTweenPosition.PlayReverse();
            noticeTw.PlayReverse();
            onFinishedLogin();
        }
    }

    // 切换用户组件隐藏后
    private void onChangeAccountFinished()
    {
        // Finishing this tween in either direction clears isInit. The next background finish then
        // takes the exit branch.
        isInit = false;
    }


	private void callLogininFunction()
	{
		Debug.LogError("do");
		// The cast assumes the widget created from this prefab is a LoggingInPanel; setup receives
		// an empty first argument and the stored login data.
		var loggingInPanel = (LoggingInPanel)Util.nguiExtraMan.showWidget("UI/panel_logging_in", "panel_logging_in");
		loggingInPanel.setup(string.Empty, loginData);
	}
}
