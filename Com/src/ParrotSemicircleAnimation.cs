/*
 * Moves the target along a half circle of radius size/2 centred on its start.
 */
using UnityEngine;

public class ParrotSemicircleAnimation : ParrotAnimationStyle
{
	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float horizVal = ( size / 2 ) * Mathf.Sin( ( 90f + 180f * percent ) * Mathf.Deg2Rad );
			float vertVal = -( size / 2 ) * Mathf.Cos( ( 90f + 180f * percent ) * Mathf.Deg2Rad );
			
			if ( vertDir == VerticalDirection.VD_UP )
			{
				horizVal = -horizVal;
			}
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				vertVal = -vertVal;
			}
			
			// The names are swapped: vertVal is the x offset and horizVal the y. The path goes
			// from size/2 above, through size/2 right at 0.5, to size/2 below; VD_UP reverses it
			// and HD_LEFT bulges left.
			targetTr.localPosition = new Vector3( origPos.x + vertVal, origPos.y + horizVal, origPos.z );
		}
	}
}
