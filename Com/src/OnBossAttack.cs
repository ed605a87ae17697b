/*
 * Forwards animation attack events to a registered onBossAttack delegate, doing nothing until one
 * is set.
 */
using UnityEngine;
public class OnBossAttack : MonoBehaviour
{
	onBossAttack attack;
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

	public void setOnBossAttack(onBossAttack  onAttack)
	{
		attack = onAttack;
	}

	public void onAnimationAttackEvent()
	{
		if(attack!=null)
		{
			attack();
		}
	}
}
