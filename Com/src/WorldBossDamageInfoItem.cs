using UnityEngine;

/// <summary>
/// One row of a world boss damage list, with rank, name and damage labels. initialize looks up any
/// labels not assigned in the inspector and resets clazz to -1 each time.
/// </summary>
public sealed class WorldBossDamageInfoItem : NGUIExtraSubWidget
{	
    #region mole.widgets.function.SetDamageInfoItem
	
	public UILabel rankLab, nameLab, damageLab;
    public int clazz = -1;
	
	protected override void initialize(){
		//generated
		base.initialize();
		if( rankLab == null )
		{
			rankLab = this.getChildControl<UILabel>( "lab_rank" );
		} // if
		if( nameLab == null )
		{
			nameLab = this.getChildControl<UILabel>( "lab_name" );
		} // if
		if( damageLab == null )
		{
			damageLab = this.getChildControl<UILabel>( "lab_damage" );
		} // if
        clazz = -1;
    } // initialize
	
	protected override void starting(){
		base.starting();
	} // starting
	
	protected override void terminate(){
		base.terminate();
	} // terminate
	
	#endregion
	
} //class WorldBossDamageInfoItem
