/*
 * Shoots the target outward along one ray of a 120-degree fan. initialize picks the fan's centre
 * from the directions and the ray from index. update moves the target out half of size by 0.3,
 * holds until 0.8, then doubles the distance by the end.
 */
using UnityEngine;

public class ParrotSprinklerAnimation : ParrotAnimationStyle
{
	protected float angle;

	public bool initialize( Transform tr, float size, HorizontalDirection horizDir, VerticalDirection vertDir, int index, int fontSize )
	{
		bool ret = base.initialize( tr, size, horizDir, vertDir );
		
		if ( ret == true )
		{
			float baseAngle = 0f;
			float calcUnit = 2f;
			
			// The checks are ordered, so HD_RIGHT wins over any vertical choice and VD_UP wins
			// over HD_LEFT; anything else aims down at 270. Horizontal fans use calcUnit 1, which
			// fits twice as many slots.
			if ( horizDir == HorizontalDirection.HD_RIGHT )
			{
				baseAngle = 0f;
				calcUnit = 1f;
			}
			else if ( vertDir == VerticalDirection.VD_UP )
			{
				baseAngle = 90f;
			}
			else if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				baseAngle = 180f;
				calcUnit = 1f;
			}
			else
			{
				baseAngle = 270f;
			}

			// Slots around the fan; e.g. size 100, fontSize 16 and unit 2 give 3.
			int slotCount = (int)Mathf.Floor( size / fontSize / calcUnit ) ;
			
			// At least two slots are kept so that the step 120 / (slotCount - 1) below has a
			// nonzero divisor.
			if ( slotCount <= 1 )
			{
				slotCount = 2;
			}
			
			// With 3 slots the step is 60 degrees, so index 0, 1, 2, 3 gives -60, 0, 60, -60, and
			// the texts cycle across the fan.
			float diffAngle = ( index % slotCount ) * ( 120f / ( slotCount - 1 ) ) - 60f;				// -60 ~ 60

			setAngle( baseAngle, diffAngle );

			ret = true;
		}
		
		return ret;
	}

	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float horizVal = 0f;
			float vertVal = 0f;
			
			if ( percent < 0.3f )
			{
				// The angle is in degrees, counter-clockwise from +x, so cos and sin give the
				// ray's x and y parts.
				horizVal = ( percent / 0.3f ) * ( size / 2 ) * Mathf.Cos( angle * Mathf.Deg2Rad );
				vertVal = ( percent / 0.3f ) * ( size / 2 ) * Mathf.Sin( angle * Mathf.Deg2Rad );
			}
			else if ( percent < 0.8f )
			{
				horizVal = ( size / 2 ) * Mathf.Cos( angle * Mathf.Deg2Rad );
				vertVal = ( size / 2 ) * Mathf.Sin( angle * Mathf.Deg2Rad );
			}
			else
			{
				horizVal = ( ( percent - 0.8f ) / 0.2f + 1 ) * ( size / 2 ) * Mathf.Cos( angle * Mathf.Deg2Rad );
				vertVal = ( ( percent - 0.8f ) / 0.2f + 1 ) * ( size / 2 ) * Mathf.Sin( angle * Mathf.Deg2Rad );
			}
			
			targetTr.localPosition = new Vector3( origPos.x + horizVal, origPos.y + vertVal, origPos.z );
		}
	}

	/// <summary>
	/// Subtracting makes rising index move clockwise: with base 90, index 0, 1, 2 gives 150, 90,
	/// 30. The CCW subclasses add instead.
	/// </summary>
	protected virtual void setAngle( float baseAngle, float diff )
	{
		angle = baseAngle - diff;
	}
}
