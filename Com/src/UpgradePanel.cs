using UnityEngine;
using MoeOfLegends;

public class UpgradePanel : NGUIExtraWidget
{
		// Fields.
		public UILabel settleMineLab;
		public UILabel formationUnlockLab;
		public UILabel lastlevelLab;
		public UILabel lastHPLab;
		public UILabel lastPhysicalAttackLab;
		public UILabel lastMagicalAttackLab;
		public UILabel lastPhysicalDefenseLab;
		public UILabel lastMagicalDefenseLab;
		public UILabel currentLevelLab;
		public UILabel currentHPLab;
		public UILabel currentPhysicalAttackLab;
		public UILabel currentMagicalAttackLab;
		public UILabel currentPhysicalDefenseLab;
		public UILabel currentMagicalDefenseLab;
		public NGUIExtraButton clickContinueBtn;
		public TweenAlpha itemLevel;
		public TweenAlpha[] itemDetail;
		public GuideModelSubPanel guideModel;
	
		private bool isAnimSet;
	
    	protected override void initialize(){
			base.initialize();
			//@generated
            //查找
			if (settleMineLab == null) 
			{
				settleMineLab = this.getChildControl<UILabel>("lab_settle_mine");
			} // if
            //查找
			if (formationUnlockLab == null) 
			{
				formationUnlockLab = this.getChildControl<UILabel>("lab_formation_unlock");
			} // if
			if( clickContinueBtn == null )
			{
				clickContinueBtn = this.getChildControl<NGUIExtraButton>("btn_exit_continue");
			}
			clickContinueBtn.clickCallbacks.Add( this.onBtnExitContinueClicked );
			
			if( guideModel == null )
			{
				guideModel = this.getChildControl<GuideModelSubPanel>("avatar");
			}
			
			
		} // initialize
	
		protected override void starting()
		{
			base.starting();
			flashHeroAttributes();
			settleMineLab.cachedGameObject.SetActive(false);
			formationUnlockLab.cachedGameObject.SetActive(false);
			//判断是否打开formationUnlockLab
			bool isFormationUnlock = MOLPlayer.petLimitNumInFormation( Util.gameMan.hero.level - 1 ) != MOLPlayer.petLimitNumInFormation( Util.gameMan.hero.level );
			//如果可以结算
			bool isCanSettleMine = Util.gameMan.hero.level % 10 == 0 && Util.gameMan.player.mines != null && Util.gameMan.player.mines.Count > 0;
			//数字是否符合
			if( isCanSettleMine )
			{
				settleMineLab.cachedGameObject.SetActive(true);
				formationUnlockLab.cachedGameObject.SetActive(false);
			}else if( isFormationUnlock )
			{
				settleMineLab.cachedGameObject.SetActive(false);
				formationUnlockLab.cachedGameObject.SetActive(true);
			}//if
		} // starting
		internal override void closing()
		{
			base.closing();
		} // closing
	
    	protected override void terminate(){
			base.terminate();
		} // terminate
	
		internal override void pushing( bool isIn, float delay ){
			base.pushing( isIn, delay );
		} // pushing
	
		internal override void popping( bool isIn, float delay ){
			base.popping( isIn, delay );
		} // popping
	
		private void flashHeroAttributes(){
			int[] curAttributes = new int[30];
			int[] lastAttributes = new int[30];
			
			int curLv = Util.gameMan.hero.level;
			
			//取值
			Util.gameMan.hero.fetchAttributes( curLv, ref curAttributes );
			Util.gameMan.hero.fetchAttributes( curLv - 1, ref lastAttributes );
			
			lastlevelLab.text = (curLv - 1).ToString();
			currentLevelLab.text = curLv.ToString();

			lastHPLab.text = lastAttributes[(int)MOLHero.AttributeType.HP].ToString();
			currentHPLab.text = curAttributes[(int)MOLHero.AttributeType.HP].ToString();

			lastPhysicalAttackLab.text = lastAttributes[(int)MOLHero.AttributeType.PHYSICAL_DAMAGE].ToString();
			currentPhysicalAttackLab.text = curAttributes[(int)MOLHero.AttributeType.PHYSICAL_DAMAGE].ToString();

			lastMagicalAttackLab.text = lastAttributes[(int)MOLHero.AttributeType.MAGICAL_DAMAGE].ToString();
			currentMagicalAttackLab.text = curAttributes[(int)MOLHero.AttributeType.MAGICAL_DAMAGE].ToString();

			lastPhysicalDefenseLab.text = lastAttributes[(int)MOLHero.AttributeType.PHYSICAL_DEFENSE].ToString();
			currentPhysicalDefenseLab.text = curAttributes[(int)MOLHero.AttributeType.PHYSICAL_DEFENSE].ToString();

			lastMagicalDefenseLab.text = lastAttributes[(int)MOLHero.AttributeType.MAGICAL_DEFENSE].ToString();
			currentMagicalDefenseLab.text = curAttributes[(int)MOLHero.AttributeType.MAGICAL_DEFENSE].ToString();

			itemLevel.ResetToBeginning();
			itemLevel.PlayForward();
			
			for( int i=0, maxi=itemDetail.Length; i<maxi; ++i )
			{
				itemDetail[i].ResetToBeginning();
				itemDetail[i].PlayForward();
			}//for
		} // flashHeroAttributes
		
		private void onBtnExitContinueClicked( NGUIExtraControl sender )
		{	
			Util.nguiExtraMan.destroyWidget(this);
		} // onBtnExitContinueClicked
	
		internal void FixedUpdate()
		{
			//play the joy animation once, as soon as the model is loaded
			if( !this.isAnimSet && guideModel.mobTr != null )
			{
				guideModel.playAnim("joy");
				this.isAnimSet = true;
			}
		}
}//class UpgradePanel
