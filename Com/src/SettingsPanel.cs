/*
 * Settings dialog with an audio toggle, a set of payment-notice toggles, a show-all toggle, a
 * function tab strip and logout. initialize resolves each control, by child name when unassigned,
 * and attaches handlers; starting then loads the shown values from Util.settingMan and
 * PlayerPrefs. Toggle handlers write back at once, so there is no separate save step. Tab changes
 * open chat or other function widgets and play a paging sound.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;

public sealed class SettingsPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIExtraToggle audioTog;
	public NGUIExtraToggle[] payNoticesTog;
	public NGUIExtraToggle showAllTog;
	public NGUIExtraTab funcTab;
	public NGUIExtraButton logoutBtn;
	public NGUIExtraButton ppCenterBtn;
	private NGUIExtraWidget parentWidget;
    /// <summary>
    /// Parallel to PAY_NOTICE_VARIABLE_NAMES: entry i names the child toggle whose state is stored
    /// under key i, so both arrays must keep the same length and order.
    /// </summary>
    public readonly string[] PAY_NOTICE_GAME_OBJ_NAMES = new string[]  
    {
        "tog_buy_challenge_boss_count",
        "tog_buy_refresh_wanted",
        "tog_buy_single_arena_count",
        "tog_buy_world_boss_buff",
        "tog_loot_treasure_card",
        "tog_ruin_reset",
        "tog_world_boss_reborn"
    };
    public readonly string[] PAY_NOTICE_VARIABLE_NAMES = new string[]
    {
        "enable_buy_challenge_boss_count_pay_notice",
        "enable_buy_refresh_wanted_pay_notice",
        "enable_buy_single_arena_count_pay_notice",
        "enable_world_boss_add_buff_pay_notice",
        "enable_loot_treasure_card_pay_notice",
        "enable_buy_ruin_reset_count_pay_notice",
        "enable_world_boss_reborn_pay_notice"       
    };

    /// <summary>
    /// Tab selected on start; index 1 has no action in the tab handler, so opening the panel
    /// launches no other widget.
    /// </summary>
    private int initCategory = 1;

	protected override void initialize()
	{
		base.initialize();
		
		if (closeBtn == null)
		{
			closeBtn = getChildControl<NGUIExtraButton>("btn_close");
		}
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
		
		if (audioTog == null)
		{
			audioTog = getChildControl<NGUIExtraToggle>("tog_audio");
		}
		audioTog.clickCallbacks.Add(onTogAudioClicked);
		
		// An Inspector array that is missing or shorter than the name list is replaced by one of
		// the right length, whose empty slots are then filled by child lookup.
		if (payNoticesTog == null || payNoticesTog.Length < PAY_NOTICE_GAME_OBJ_NAMES.Length)
		{
			payNoticesTog = new NGUIExtraToggle[PAY_NOTICE_GAME_OBJ_NAMES.Length];
		}
		for(int i = 0, iend = payNoticesTog.Length; i < iend; ++i)
		{
			if (payNoticesTog[i] == null)
			{
				payNoticesTog[i] = getChildControl<NGUIExtraToggle>(PAY_NOTICE_GAME_OBJ_NAMES[i]);
			}

			payNoticesTog[i].clickCallbacks.Add(onTogPayNoticeClicked);
		}

		if (showAllTog == null)
		{
			showAllTog = getChildControl<NGUIExtraToggle>("tog_show_all");
		}
		showAllTog.clickCallbacks.Add(onTogShowAllClicked);
		
		if (funcTab == null)
		{
			funcTab = getChildControl<NGUIExtraTab>("tab_functions");
		}
		funcTab.onTabChangeE += onBtnFunctionTabChanged;
		NGUIExtraExMethod.basedOnHideResetDisplay(funcTab, null, 160f);
		
		if (logoutBtn == null)
		{
			logoutBtn = getChildControl<NGUIExtraButton>("btn_logout");
		}
		logoutBtn.clickCallbacks.Add(onBtnLogoutClicked);

		ppCenterBtn.clickCallbacks.Add((m) =>
		{
			PpMan.showCenter();
		});
	}
	
	protected override void starting()
	{
		base.starting();
		
		funcTab.SelectedIndex = initCategory;
		
		audioTog.uiToggle.value = Util.settingMan.enableAudio;
	
		for (int i = 0, iend = PAY_NOTICE_GAME_OBJ_NAMES.Length; i < iend; ++i)
		{
			// A key never saved reads as 1, so every notice starts enabled.
			payNoticesTog[i].uiToggle.value = PlayerPrefs.GetInt(PAY_NOTICE_VARIABLE_NAMES[i], 1) != 0;
		}
	}
	
	internal override void closing()
	{
		base.closing();
	}
	
	protected override void terminate()
	{
		base.terminate();
	}

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
	
	private void onTogAudioClicked(NGUIExtraControl sender)
	{
		Util.settingMan.enableAudio = audioTog.uiToggle.value;
	}

	private void onTogPayNoticeClicked(NGUIExtraControl sender)
	{
		// Rewrites every key from the current toggle states, since sender is not used to pick one
		// index.
		for (int i = 0, iend = PAY_NOTICE_GAME_OBJ_NAMES.Length; i < iend; ++i)
		{
			PlayerPrefs.SetInt(PAY_NOTICE_VARIABLE_NAMES[i], payNoticesTog[i].uiToggle.value ? 1 : 0);
		}
	}

	private void onTogShowAllClicked(NGUIExtraControl sender)
	{
		for (int i = 0, iend = PAY_NOTICE_GAME_OBJ_NAMES.Length; i < iend; ++i)
		{
			// Forces every toggle and key to the show-all state: 1 when checked, 0 otherwise.
			payNoticesTog[i].uiToggle.value = showAllTog.uiToggle.value;
			PlayerPrefs.SetInt(PAY_NOTICE_VARIABLE_NAMES[i], showAllTog.uiToggle.value ? 1 : 0);
		}
	}

	private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int newTabIdx = funcTab.getTabIndex(newTab);
		
		// Index 0 opens chat, 1 does nothing, 2 the battle report, 3 mail and 4 the GM panel, each
		// passed FunctionWidget as the third argument.
		switch (newTabIdx)
		{
		case 0:
			Util.gameMan.mainPanel.chatPanel.openChatPanel(true);
			break;
		case 1:
			break;
		case 2:
			//切换到战报
			Util.nguiExtraMan.showWidget("UI/panel_battle_report",
			                             "panel_battle_report",
			                             "FunctionWidget",
			                             0);
			break;
		case 3:
			Util.nguiExtraMan.showWidget("UI/panel_mail",
			                             "panel_mail",
			                             "FunctionWidget",
			                             0);
			break;
		case 4:
			Util.nguiExtraMan.showWidget("UI/panel_gm",
			                             "panel_gm",
			                             "FunctionWidget",
			                             0);
			break;
		default:
			break;
		}
		
		// A change reported with no previous tab plays no sound.
		if (null != oldTab)
		{
			AudioClip crcRes = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(crcRes);
		}
	}
	
	private void onBtnLogoutClicked(NGUIExtraControl sender)
	{
		// Logs out of PpMan first, then the game session.
		PpMan.logout();
		Util.gameMan.logout();
	}
};
