/*
 * Displays one shop goods entry: its name, current and undiscounted price, stack count, quality
 * frame, icon, up to two purchase conditions and a time-limit label. setup stores the stock info
 * and owning ShopPanel, picks the price-token sprite from the shop config, and calls refresh.
 * refresh relies on the child references, click callback and base positions that initialize sets
 * up, so initialize must have run before setup. FixedUpdate counts the limit label down once a
 * second, and clicking the icon forwards to MOLStorage and then to the shop panel.
 */
using System;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class ShopGoodsItem : NGUIExtraSubWidget
{
	/// <summary>
	/// Matches the integer condition types in the shop config, in the same order
	/// getConditionTypeName uses for 1..6.
	/// </summary>
	public enum ConditionType
	{
		NO_CONDITION,
		PASS_RUIN_FLOOR,
		SERVER_LIMIT,
		SERVER_LIMIT_DAILY,
		PERSONAL_LIMIT,
		PERSONAL_LIMIT_DAILY,
		HERO_LEVEL
	}

	/// <summary>
	/// Pairs a condition type with its parameter for the two condition slots.
	/// </summary>
	private class ConditionInfo
	{
		public int conditionType;
		public int conditionParam;
		public ConditionInfo(int type,int param)
		{
			this.conditionType=type;
			this.conditionParam=param;
		}

	}


	private ShopGoodsStockInfo shopGoodsStockInfo;
	public ShopGoodsStockInfo GoodsStockInfo {
		get {
			return shopGoodsStockInfo;
		}
	}

	public UILabel nameLab;
	public UILabel originalPriceLab;
	public UILabel nowPriceLab;
	public UILabel limitLab;
	/// <summary>
	/// Two slots, filled from the config's cond1 and cond2.
	/// </summary>
	public UILabel[] conditionLabs=new UILabel[2];
	public NGUIExtraIconButton invBtn;

	public NGUIExtraComponent cmpNowPrice;
	public NGUIExtraComponent cmpNamePrice;

	public UISprite tokenSpr1;
	public UISprite tokenSpr2;

	private TimerInMillis timer;
	private long remainTime;

	public UISprite nameBackSpr;

	/// <summary>
	/// Base positions captured in initialize; refresh always offsets from these, so repeated
	/// refreshes do not drift.
	/// </summary>
	private Vector3 priceVec;
	private Vector3 nameVec;

	private ShopPanel shopPanel;

	private string tokenSprName; 

	public void setup (ShopGoodsStockInfo shopGoodsStockInfo, ShopPanel shopPanel, string tokenSprName)
	{
		this.shopGoodsStockInfo = shopGoodsStockInfo;
		// A value of -1 means no time limit, as both refresh and FixedUpdate treat it.
		this.remainTime = shopGoodsStockInfo.RemainingTime;
		this.shopPanel = shopPanel;

		InvShopConf.Info shopInfo = Util.confMan.invShopConf.getInfoById (shopGoodsStockInfo.GoodsCode);
		// Token types other than 0, 1, 4 and 9 leave tokenSprName unchanged.
		switch (shopInfo.priceTokenType) {
			case 0:
					this.tokenSprName="ui_sprscale_jingbi";
					break;
			case 1:
					this.tokenSprName="ui_sprscale_yinbi";
					break;
			case 4:
					this.tokenSprName="ui_spr_rongyu";
					break;
			case 9:
					this.tokenSprName="ui_spr_yijibi";
					break;
		}
		refresh ();
	}

	protected override void initialize ()
	{
		base.initialize ();
        if (this.nameLab == null)
        {
        	this.nameLab = this.getChildControl<UILabel>("lab_name");
        }
        if (this.originalPriceLab == null)
        {
        	this.originalPriceLab = this.getChildControl<UILabel>("lab_original_price");
        }
        if (this.nowPriceLab == null)
        {
        	this.nowPriceLab = this.getChildControl<UILabel>("lab_now_price");
		}

		if (this.conditionLabs [0] == null) {
			this.conditionLabs [0] = this.getChildControl<UILabel> ("lab_condition_1");
		}
		if (this.conditionLabs [1] == null) {
			this.conditionLabs [1] = this.getChildControl<UILabel> ("lab_condition_2");
		}

        if (this.limitLab == null)
        {
        	this.limitLab = this.getChildControl<UILabel>("lab_limit");
        }
        if (this.invBtn == null)
        {
        	this.invBtn = this.getChildControl<NGUIExtraIconButton>("btn_inv");
        }

        // The click handler is attached once, here, not in setup.
        this.invBtn.clickCallbacks.Add (onBtnInvClicked);

		if (this.cmpNowPrice == null) {
			this.cmpNowPrice = this.getChildControl<NGUIExtraComponent> ("now_price_pack");
		}
		if (this.cmpNamePrice == null) {
			this.cmpNamePrice = this.getChildControl<NGUIExtraComponent> ("name_price_pack");
		}
		if(this.tokenSpr1==null)
		{
			this.tokenSpr1=this.getChildControl<UISprite>("spr_jinbi_1");
		}
		if(this.tokenSpr2==null)
		{
			this.tokenSpr2=this.getChildControl<UISprite>("spr_jinbi_2");
		}
		if(this.nameBackSpr==null)
		{
			this.nameBackSpr=this.getChildControl<UISprite>("spr_name_di");
		}

		priceVec=new Vector3(cmpNamePrice.CachedTr.localPosition.x,cmpNamePrice.CachedTr.localPosition.y,cmpNamePrice.CachedTr.localPosition.z);
		nameVec=new Vector3(nameLab.transform.localPosition.x,nameLab.transform.localPosition.y,nameLab.transform.localPosition.z);

        timer = new TimerInMillis();
        
	}

	protected override void starting ()
	{
        base.starting();
       
    }


	protected override void terminate ()
	{
        base.terminate();

    }


	private string getConditionTypeName(int type)
	{
		// Any type outside 1..6, including NO_CONDITION, yields an empty prefix.
		string conditionTypeName=string.Empty;
		switch(type)
		{
		case 1:
			conditionTypeName=Util._ ("Ruin Floor:");
			break;
		case 2:
			conditionTypeName=Util._ ("S Limit:");
			break;
		case 3:
			conditionTypeName=Util._ ("S/D Limit:");
			break;
		case 4:
			conditionTypeName=Util._ ("P Limit:");
			break;
		case 5:
			conditionTypeName=Util._ ("P D limit:");
			break;
		case 6:
			conditionTypeName=Util._ ("Hero level:");
			break;
		
		}
		return conditionTypeName;
	}

	private void refresh ()
	{
		tokenSpr1.spriteName =tokenSprName;
		tokenSpr2.spriteName =tokenSprName;

		InvShopConf.Info shopInfo = Util.confMan.invShopConf.getInfoById (shopGoodsStockInfo.GoodsCode);
		InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById (shopInfo.invCode);
        
        this.nameLab.text = baseInfo.name;
		long nowPrice = shopInfo.price;
		this.nowPriceLab.text = nowPrice.ToString ();

		// discount is in ten-thousandths: price 800 with discount 8000 gives 800 * 10000 / 8000 =
		// 1000.
		long originalPrice = nowPrice * 10000 / shopInfo.discount;
		this.originalPriceLab.text = originalPrice.ToString ();

		// The current-price group shows only when the price is actually discounted.
		if(nowPrice==originalPrice)
			cmpNowPrice.CachedGo.SetActive(false);
		else
			cmpNowPrice.CachedGo.SetActive(true);

		this.invBtn.txtLayers [0].text = shopInfo.count.ToString ();
		// The stack count label appears only for stacks larger than one.
		if (shopInfo.count > 1) {
			this.invBtn.showTextlayer (0, true);
		} else {
			this.invBtn.showTextlayer (0, false);
		}
		
		
		// For base type 0, overlayer 3 and text layer 1 show the item's required level.
		if(baseInfo.type == 0)
		{
            invBtn.showOverlayer(3, true); 
            invBtn.txtLayers[1].text = baseInfo.requireLevel.ToString();
		}
		else
		{
			invBtn.showOverlayer(3, false); 
		}
        ConditionInfo[] conditionList = new ConditionInfo[]{ new ConditionInfo(shopInfo.cond1Type, shopInfo.cond1Param),new ConditionInfo(shopInfo.cond2Type, shopInfo.cond2Param)};
        for (int i = 0; i < conditionLabs.Length; ++i)
        {
			// A slot with no condition is blanked.
			if (conditionList[i].conditionType == (int)ConditionType.NO_CONDITION)
			{
				conditionLabs[i].text = string.Empty;
	        }
	        else
	        {
				string conditionValue=string.Empty;
				if (conditionList[i].conditionType == (int)ConditionType.PASS_RUIN_FLOOR)
				{
					// The floor and level conditions use the out colour while the player is below
					// the parameter, and white otherwise.
					if(Util.gameMan.player.ruinMaxFloor<conditionList[i].conditionParam)
					{
						conditionValue=conditionList[i].conditionParam.ToString();
						conditionLabs[i].color=(Color)ShopPanel.CONDITION_OUT_COLOR;
					}
					else
					{
						conditionValue=conditionList[i].conditionParam.ToString();
						conditionLabs[i].color=new Color32(255,255,255,255);
					}
				}
				else if (conditionList[i].conditionType == (int)ConditionType.HERO_LEVEL)
				{
					if(Util.gameMan.hero.level<conditionList[i].conditionParam)
					{
						conditionValue=conditionList[i].conditionParam.ToString();
						conditionLabs[i].color=(Color)ShopPanel.CONDITION_OUT_COLOR;
					}
					else
					{
						conditionValue=conditionList[i].conditionParam.ToString();
						conditionLabs[i].color=new Color32(255,255,255,255);
					}
				}
				else 
				{
					// Limit conditions show remaining/limit, e.g. "2/5", using RemainingCount at
					// the same slot index, and turn the out colour at zero.
					conditionValue=this.shopGoodsStockInfo.RemainingCount[i]+"/"+conditionList[i].conditionParam;
					if(this.shopGoodsStockInfo.RemainingCount[i]>0)
					{
						conditionLabs[i].color=new Color32(255,255,255,255);
					}
					else
					{
						conditionLabs[i].color=(Color)ShopPanel.CONDITION_OUT_COLOR;
					}
				}
				conditionLabs[i].text = this.getConditionTypeName(conditionList[i].conditionType) + conditionValue;
			}
		}

		//refresh background 
		if (conditionList[0].conditionType == (int)ConditionType.NO_CONDITION)
        {
			this.cmpNamePrice.CachedTr.localPosition=new Vector3(priceVec.x,priceVec.y-17,priceVec.z);
			nameLab.transform.localPosition=new Vector3(nameVec.x,nameVec.y-11,nameVec.z);
			this.nameBackSpr.transform.localPosition=new Vector3(nameVec.x-18,nameVec.y-10,nameVec.z);
			
		}
		else
		{
			this.cmpNamePrice.CachedTr.localPosition=new Vector3(priceVec.x,priceVec.y,priceVec.z);
			nameLab.transform.localPosition=new Vector3(nameVec.x,nameVec.y,nameVec.z);
			this.nameBackSpr.transform.localPosition=new Vector3(nameVec.x-12,nameVec.y,nameVec.z);
		}


        // Overlayers 0-2 are cleared first; a tag of 1..3 then shows overlayer tag-1, and any
        // other tag shows none.
        for (int i = 0; i < 3; ++i)
        {
	        this.invBtn.showOverlayer(i, false); 
        }
        int tag = shopInfo.tag;
		if (tag > 0 && tag < 4)
		{
			this.invBtn.showOverlayer(tag-1, true); 
        }

        // Frame colour follows item quality; the icon atlas loads through the resource manager,
        // named after the file with ".unity3d" removed.
        this.invBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)baseInfo.quality);
        this.invBtn.showFrame(true);
        Util.resMan.loadResource("prefabs/icons/" + baseInfo.iconFileName
						, baseInfo.iconFileName.Replace(".unity3d", string.Empty)
						, typeof(UIAtlas)
						, 0
						, Util.onUISpriteLoaded
						, new Util.UISpriteLoadedUserData(this.invBtn.contentSpr, baseInfo.iconSpriteName), "Icon");

        // The button carries the item code as UserData for the click handlers.
        this.invBtn.UserData = shopInfo.invCode;

		if(this.remainTime==-1)
		{
			this.limitLab.text=string.Empty;
		}
		else
		{
			long sinceTimeInSeconds = remainTime / 1000;
			// Over one day the label shows whole days, e.g. 200,000 s gives "2Day"; otherwise
			// hh:mm:ss, so exactly 86,400 s shows 24:00:00.
			if(sinceTimeInSeconds>24*60*60)
			{
				this.limitLab.text=sinceTimeInSeconds/(24*60*60)+ Util._("Day");
			}
			else
			{	
				long hours = (sinceTimeInSeconds) / 3600;
				long minutes = (sinceTimeInSeconds % 3600) / 60;
				long seconds = sinceTimeInSeconds % 60;
				
				this.limitLab.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
			}

		}	
	}


	private void FixedUpdate()
	{
		// No countdown while there is no limit or more than a day (86,400,000 ms) remains, leaving
		// the day label as refresh wrote it.
		if(this.remainTime==-1||remainTime>24*60*60*1000)
			return;

		long elapsedTime = this.timer.getElapsedTime();
        if (elapsedTime >= 1000)
        {
            this.remainTime -= elapsedTime;
            long lastTimeInSeconds = remainTime / 1000;

			
			// At zero seconds or below the label keeps its last value.
			if(lastTimeInSeconds>0)
			{
	            long hours = lastTimeInSeconds / 3600;
	            long minutes = (lastTimeInSeconds % 3600) / 60;
	            long seconds = lastTimeInSeconds % 60;
	
	            this.limitLab.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
			}
            this.timer.update();
        }
	}


	private void onBtnInvClicked (NGUIExtraControl sender)
	{		
		MOLStorage.onBtnInventoryClicked(sender);
		// After the storage handler runs, the shop panel receives this object's NGUIExtraButton
		// component.
		shopPanel.clickItem(this.GetComponent<NGUIExtraButton>());
	}


}
