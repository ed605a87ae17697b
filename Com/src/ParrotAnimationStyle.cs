/*
 * Base for the text animations. initialize records the target and its starting local position and
 * scale. Each subclass's update then sets the pose as offsets from that start, scaled by size, for
 * a progress value; ParrotDamageText calls update every frame and cleanup once at the end.
 */
using UnityEngine;

public abstract class ParrotAnimationStyle
{
	public enum HorizontalDirection
	{
		HD_LEFT,
		HD_CENTER,
		HD_RIGHT
	};
	
	public enum VerticalDirection
	{
		VD_UP,
		VD_CENTER,
		VD_DOWN
	};

	public HorizontalDirection horizDir = HorizontalDirection.HD_CENTER;
	public VerticalDirection vertDir = VerticalDirection.VD_UP;

	protected Transform targetTr;
	protected Vector3 origPos;
	protected Vector3 origScale;
	
	protected float size;
	
	public virtual bool initialize( Transform tr, float size, HorizontalDirection horizDir, VerticalDirection vertDir )
	{
		targetTr = tr;
		// Subclasses compute absolute poses from these saved values, never from the current
		// transform, so each frame is independent of the previous one.
		origPos = tr.localPosition;
		origScale = tr.localScale;
		this.size = size;
		this.horizDir = horizDir;
		this.vertDir = vertDir;
		
		return true;
	}

	public abstract void update( float percent );
	
	public virtual void cleanup()
	{
	}
}
