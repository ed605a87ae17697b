/*
 * Moves the target diagonally out to a random corner point chosen in initialize and holds it
 * there. It then carries the target further out horizontally while the vertical offset returns to
 * zero.
 */
using UnityEngine;

public class ParrotAngledAnimation : ParrotAnimationStyle
{
	protected float finishX;
	protected float finishY;

	public override bool initialize( Transform tr, float size, HorizontalDirection horizDir, VerticalDirection vertDir )
	{
		bool ret = base.initialize( tr, size, horizDir, vertDir );
		
		if ( ret == true )
		{
			// Each finish offset is 0.375 to 0.625 of size, so with size 50 it is 18.75 to 31.25.
			finishX = ( size / 2f ) * ( ( Random.value / 2f ) + 0.75f );
			finishY = ( size / 2f ) * ( ( Random.value / 2f ) + 0.75f );
			
			ret = true;
		}
		
		return ret;
	}

	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float x = 0f;
			float y = 0f;
			
			// There are three phases: out until 0.3, hold until 0.8, then x runs from finishX to 2
			// × finishX while y runs from -finishY back to 0.
			if ( percent < 0.3f )
			{
				x = ( percent / 0.3f ) * finishX;
				y = -( percent / 0.3f ) * finishY;
			}
			else if ( percent < 0.8f )
			{
				x = finishX;
				y = -finishY;
			}
			else
			{
				x = ( ( percent - 0.8f ) / 0.2f + 1 ) * finishX;
				y = -( 1f - percent ) / 0.2f * finishY;
			}
			
			// Before the flip, y is negative, so only VD_UP rises; VD_CENTER and VD_DOWN both move
			// down, and only HD_LEFT moves left.
			if ( vertDir == VerticalDirection.VD_UP )
			{
				y = -y;
			}
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				x = -x;
			}
			
			targetTr.localPosition = new Vector3( origPos.x + x, origPos.y + y, origPos.z );
		}
	}
}
