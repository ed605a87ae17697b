/*
 * Moves the target in a straight line from its start to a point that initialize fixes size away
 * along each chosen axis.
 */
using UnityEngine;

public class ParrotStraightAnimation : ParrotAnimationStyle
{
	protected Vector3 targetPos;

	public override bool initialize( Transform tr, float size, HorizontalDirection horizDir, VerticalDirection vertDir )
	{
		bool ret = base.initialize( tr, size, horizDir, vertDir );
		
		if ( ret == true )
		{
			targetPos = new Vector3( origPos.x, origPos.y, origPos.z );
			
			// HD_CENTER and VD_CENTER leave their axis unchanged, so a fully centred text never
			// moves. With size 50, HD_RIGHT and VD_UP aim at (+50, +50), a diagonal.
			switch ( horizDir )
			{
				case HorizontalDirection.HD_LEFT:
				{
					targetPos.x -= size;
				}
				break;
				case HorizontalDirection.HD_RIGHT:
				{
					targetPos.x += size;
				}
				break;
			}
			
			switch ( vertDir )
			{
				case VerticalDirection.VD_UP:
				{
					targetPos.y += size;
				}
				break;
				case VerticalDirection.VD_DOWN:
				{
					targetPos.y -= size;
				}
				break;
			}
			
			ret = true;
		}
		
		return ret;
	}

	public override void update( float percent )
	{
		// Vector3.Lerp clamps its factor to 0..1, so eased values outside that range stop at the
		// end points in this style.
		if ( targetTr != null )
		{
			// Lerp moves the position along a straight line from the start to the target.
			targetTr.localPosition = Vector3.Lerp( origPos, targetPos, percent );
		}
	}
}
