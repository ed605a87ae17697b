/*
 * Fills a world boss reward result panel with a title, a rank reward heading, three coin amounts
 * and a model animation, and destroys the panel when its close button is clicked. initialize looks
 * up any reference not already assigned by its child name, so setup depends on it having run
 * first. setup picks the texts from the win flag and the zero-based ranking.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class WorldBossRewardPanel : NGUIExtraWidget {

	public UILabel rankTitleLab;

	public UILabel titleLab;

	public Transform avatarTr;

	/// <summary>
	/// Slot 0 shows rankCoins, slot 1 shows killCoins and slot 2 shows precentCoins, as written by
	/// setup.
	/// </summary>
	public UILabel[] bossCoin = new UILabel[3];

	public GuideModelSubPanel guideModelPanel;

	public NGUIExtraButton closeBtn;

	public WorldBossRewardPanel ()
	{
	}

	protected override void initialize ()
	{
		base.initialize ();
		if (null == this.closeBtn) {
			this.closeBtn = this.getChildControl<NGUIExtraButton> ("btn_close", 0, null, false);
		}
		this.closeBtn.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnCloseClicked));
		if (null == this.avatarTr) {
			this.avatarTr = Util.getChildBone (this.CachedTr, "avatar_mob", 0);
		}
		// Slots 0 to 2 map to children lab_coin1 to lab_coin3, so i = 0 looks up "lab_coin1".
		for (int i = 0; i < 3; i++) {
			if (null == this.bossCoin [i]) {
				this.bossCoin [i] = this.getChildControl<UILabel> ("lab_coin" + (i + 1), 0, null, false);
			}
		}
		if (null == this.rankTitleLab) {
			this.rankTitleLab = this.getChildControl<UILabel> ("lab_rank_title", 0, null, false);
		}
		if (null == this.titleLab) {
			this.titleLab = this.getChildControl<UILabel> ("lab_title_msg", 0, null, false);
		}
		if (null == this.guideModelPanel) {
			this.guideModelPanel = this.getChildControl<GuideModelSubPanel> ("avatar_pack", 0, null, false);
		}
	}

	protected override void starting ()
	{
		base.starting ();
	}

	internal override void closing ()
	{
		base.closing ();
	}

	protected override void terminate ()
	{
		base.terminate ();
	}

	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}

	internal override void popping (bool isIn, float delay)
	{
		base.popping (isIn, delay);
	}

	/// <summary>
	/// Rank coins always go to slot 0 and precentCoins to slot 2. Only the title text, slot 1 and
	/// the animation depend on isWin.
	/// </summary>
	public void setup (bool isWin, int ranking, long rankCoins, long precentCoins, long killCoins, string firstKillRoleName)
	{
		if (isWin) {
			this.titleLab.text = string.Format (Util._ ("{0} and others killed the world boss"), firstKillRoleName);

			this.bossCoin [1].text = killCoins.ToString ();
			// ranking is zero-based: 0 to 2 give the rank 1 to 3 headings, and 3 to 9 give the
			// 4-10 heading, so ranking 5 shows "Rank 4-10". Negative values or values of 10 and
			// above fall to the generic heading.
			switch (ranking) {
			case 0:
				this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 1 Reward"), new object[0]);
				this.bossCoin [0].text = rankCoins.ToString ();
				break;
			case 1:
				this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 2 Reward"), new object[0]);
				this.bossCoin [0].text = rankCoins.ToString ();
				break;
			case 2:
				this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 3 Reward"), new object[0]);
				this.bossCoin [0].text = rankCoins.ToString ();
				break;
			default:
				if (ranking > 2 && ranking <= 9) {
					this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 4-10 Reward"), new object[0]);
					this.bossCoin [0].text = rankCoins.ToString ();
				} else {
					this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank Reward"), new object[0]);
					this.bossCoin [0].text = rankCoins.ToString ();
				}
				break;
			}
			this.bossCoin [2].text = precentCoins.ToString ();
		} else {
			// A loss ignores firstKillRoleName and killCoins and shows "0" in slot 1 instead.
			this.titleLab.text = Util._ ("You are not killed world boss");

			this.bossCoin [1].text = "0";
			switch (ranking) {
			case 0:
				this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 1 Reward"), new object[0]);
				this.bossCoin [0].text = rankCoins.ToString ();
				break;
			case 1:
				this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 2 Reward"), new object[0]);
				this.bossCoin [0].text = rankCoins.ToString ();
				break;
			case 2:
				this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 3 Reward"), new object[0]);
				this.bossCoin [0].text = rankCoins.ToString ();
				break;
			default:
				if (ranking > 2 && ranking <= 9) {
					this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank 4-10 Reward"), new object[0]);
					this.bossCoin [0].text = rankCoins.ToString ();
				} else {
					this.rankTitleLab.text = string.Format (Util._ ("World Boss Rank Reward"), new object[0]);
					this.bossCoin [0].text = rankCoins.ToString ();
				}
				break;
			}
			this.bossCoin [2].text = precentCoins.ToString ();
		}
		// The model plays "joy" after a win and "idle1" otherwise.
		if (isWin) {
			this.guideModelPanel.playAnim ("joy");
		} else {
			this.guideModelPanel.playAnim ("idle1");
		}
	}

	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		// Closing destroys the widget through the shared manager instead of hiding it, so each
		// showing needs a new instance.
		Util.nguiExtraMan.destroyWidget (this);
	}
}
