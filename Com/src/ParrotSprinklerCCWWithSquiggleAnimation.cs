/*
 * Squiggling sprinkler with the counter-clockwise fan order, adding the index offset to the base
 * angle.
 */
using UnityEngine;

public class ParrotSprinklerCCWWithSquiggleAnimation : ParrotSprinklerWithSquiggleAnimation
{
	protected override void setAngle( float baseAngle, float diff )
	{
		angle = baseAngle + diff;
	}
}
