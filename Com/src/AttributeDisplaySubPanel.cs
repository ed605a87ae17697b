/*
 * A foldable sub-panel that shows seven attribute values for either the hero or a pet. setup
 * provides the hero/pet choice and a getter for the current pet inventory. initialize finds the
 * labels and records the scroll content's resting position. Unfolding refreshes the values and
 * tweens the content to y = 0. Folding and OnEnable return the content to that recorded position.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using System;
using UnityEngine;

/// <summary>
/// 整个面板控链
/// </summary>
public sealed class AttributeDisplaySubPanel : NGUIExtraSubWidget
{	
	#region 私有变量

	/// <summary>
	/// The y position the content slides to when the panel unfolds. x and z are kept from the
	/// recorded resting position.
	/// </summary>
	private const float ATTR_SCROLL_END_VALUE = 0f;
	private const float ANI_SCROLL_TIME = 1f;

	#endregion

	#region	子类控件对象

	public UnityEngine.GameObject attrPageAniContentGobj;
	//属性
	public UILabel[] attrPageLabArr;
	//属性开关
	public NGUIExtraButton toggleBtn;
	/// <summary>
	/// Found on the same "btn_toggle" child as toggleBtn. It holds the fold state that both
	/// properties below report.
	/// </summary>
	private PullToggleBaseWidget pullToggleWidget;
	#endregion

	/// <summary>
	/// Called only when refreshCurrAttribute receives no inventory, so setup must run before any
	/// refresh that has no argument.
	/// </summary>
	private System.Func<InventoryInfo> currInvGet;
	private bool isHero;
	private Vector3 attrPageAniContentOriValue;

	public bool isAniPlaying { get { return this.pullToggleWidget.isAniPlaying; } }
	public bool isOpenAttrDetailPanel { get { return this.pullToggleWidget.isUnfoldState; } }

	#region 继承接口
	public void setup(bool isHero, System.Func<InventoryInfo> currInvGet)
	{
		this.isHero = isHero;
		this.currInvGet = currInvGet;
	}

	public void unfold(bool toggle)
	{
		this.pullToggleWidget.unfold(toggle);
	}

	/// <summary>
	/// 根据传进来的Model刷新1-7属性条
	/// </summary>
	public void refreshCurrAttribute(InventoryInfo inv = null)
	{
		//----------初始化
		int[] mob_attrbutes = new int[30];
		// The pet branch reads this inventory. Without setup, a null argument here would call a
		// null delegate.
		if (inv == null)
			inv = this.currInvGet();

        if (this.isHero)
        {
            Util.gameMan.hero.fetchAttributes(ref mob_attrbutes);
        }
        else
        {
            int[] lowQualityAttrs = new int[30];
            int[] highQualityAttrs = new int[30];
            int[] qualityDiffAttrs = new int[30];

            Int64 expRequired;
            // expSeg scales the quality bonus added in the loop below.
            var expSeg = Util.gameMan.storage.getPetExpSegementInfo(inv, out expRequired);

            // Base attributes at the current quality and at the next quality give the gap that is
            // partly added to the pet's own attributes.
            MOLStorage.fetchPetBaseAttributes(inv.InvCode, ref lowQualityAttrs);
            MOLStorage.fetchPetBaseAttributes(MOLStorage.addPetInvCodeQuality(inv.InvCode), ref highQualityAttrs);
            MOLStorage.fetchPetAttributes(inv, ref mob_attrbutes);

            for (int i = 0; i < 30; i++)
            {
                // Integer division runs before the multiply. For example, high 100 and low 10 give
                // 90/4 = 22, and with expSeg 2 that becomes 44.
                qualityDiffAttrs[i] = (highQualityAttrs[i] - lowQualityAttrs[i]) / 4 * expSeg;
                mob_attrbutes[i] += qualityDiffAttrs[i];
            }
        }

		// Label 0 shows slot 6, labels 1 to 6 show slots 0 to 5. Only the first seven of the 30
		// slots are displayed.
		this.attrPageLabArr[0].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.HP), mob_attrbutes[6]);
		this.attrPageLabArr[1].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.PHYSICAL_DAMAGE), mob_attrbutes[0]);
		this.attrPageLabArr[2].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.PHYSICAL_DEFENSE), mob_attrbutes[1]);
		this.attrPageLabArr[3].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.MAGICAL_DAMAGE), mob_attrbutes[2]);
		this.attrPageLabArr[4].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.MAGICAL_DEFENSE), mob_attrbutes[3]);
		this.attrPageLabArr[5].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.CRIT_RATING), mob_attrbutes[4]);
		this.attrPageLabArr[6].text = string.Format("[ffffff]{0}:  {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.PARRY_RATING), mob_attrbutes[5]);
	}
	#endregion

	protected override void initialize()
	{
		base.initialize();

        if (this.attrPageAniContentGobj == null) {
            this.attrPageAniContentGobj = Util.getChildBone(this.CachedTr, "scroll_content").gameObject;
        }
        if (this.toggleBtn == null) {
            this.toggleBtn = this.getChildControl<NGUIExtraButton>("btn_toggle");
        }
        if (this.pullToggleWidget == null) {
            this.pullToggleWidget = this.getChildControl<PullToggleBaseWidget>("btn_toggle");
        }
        // Always rebuilt, so any labels assigned in the inspector are replaced by the children
        // "lab_1_attr" to "lab_7_attr".
        this.attrPageLabArr = new UILabel[7];
        for (int index = 0; index < this.attrPageLabArr.Length; index++)
        {
            this.attrPageLabArr[index] = this.getChildControl<UILabel>(string.Format("lab_{0}_attr", index + 1));
        }

        // Recorded after the lookup. Both fold callbacks and OnEnable use it as the resting
        // position.
        this.attrPageAniContentOriValue = this.attrPageAniContentGobj.transform.localPosition;
	}

	protected override void starting()
	{
		base.starting();

        this.pullToggleWidget.setup(0.5f);
        // The values are refreshed each time the panel opens, so the shown numbers follow the
        // current hero or inventory.
        this.pullToggleWidget.onUnFoldCallback += () =>
        {
            this.toggleBtn.textLab.text = Util._("Model");
            this.refreshCurrAttribute();
            var localPos = this.attrPageAniContentOriValue;
            localPos = new Vector3(localPos.x, ATTR_SCROLL_END_VALUE, localPos.z);
            // Tweens owned by this widget run for 1 second with back-in-out easing toward y = 0.
            GoHelper.to(this, this.attrPageAniContentGobj.transform, ANI_SCROLL_TIME, new GoTweenConfig().localPosition(localPos, false).setEaseType(GoEaseType.BackInOut));
        };
        this.pullToggleWidget.onFoldCallback += () =>
        {
            this.toggleBtn.textLab.text = Util._("Attribute");
            var localPos = this.attrPageAniContentOriValue;
            // Folding only moves the content back and does not touch the labels.
            GoHelper.to(this, this.attrPageAniContentGobj.transform, ANI_SCROLL_TIME, new GoTweenConfig().localPosition(localPos, false).setEaseType(GoEaseType.BackInOut));
        };
    }

    protected override void terminate()
    {
        base.terminate();
    }

    private void OnEnable()
    {
        // Each time the object is enabled, the content snaps back to the recorded resting position
        // without a tween.
        this.attrPageAniContentGobj.transform.localPosition = this.attrPageAniContentOriValue;
    }
}
