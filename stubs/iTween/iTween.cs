// Stand-in for iTween, only PunchPosition as the game calls it: the object's local position is
// pushed by the amount and swings back to where it was over the time, with the simulated Time.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 origin, amount;
	float time, elapsed;

	public static void PunchPosition(GameObject target, Vector3 amount, float time)
	{
		// A punch still running is finished first, so the new one starts from the rest position.
		foreach (var running in target.GetComponents<iTween>()) if (running.enabled) running.finish();
		var punch = target.AddComponent<iTween>();
		punch.origin = target.transform.localPosition;
		punch.amount = amount;
		punch.time = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time) { finish(); return; }
		float s = elapsed / time;
		float k = (float)(Math.Sin(s * Math.PI * 3) * (1 - s));
		transform.localPosition = new Vector3(origin.x + amount.x * k, origin.y + amount.y * k, origin.z + amount.z * k);
	}

	void finish()
	{
		transform.localPosition = origin;
		enabled = false;
		Destroy(this);
	}
}
