/*
 * Destroys only this component, leaving its GameObject in place.
 */
using UnityEngine;

public class DestroyThis : MonoBehaviour {
	public void destroy()
	{
		GameObject.Destroy(this);
	}
}
