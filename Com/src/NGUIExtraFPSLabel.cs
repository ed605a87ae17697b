/*
 * Shows average FPS over each updateInterval together with system, graphics and Mono heap memory
 * in MB, coloured red below 10 FPS, yellow below 30 and green otherwise.
 */
using UnityEngine;

public class NGUIExtraFPSLabel : MonoBehaviour
{
	public float updateInterval = 1f;

	private float accum;

	private int frames;

	private float timeleft;

	public UILabel labText;

	private void Update()
	{
		if (this.labText != null)
		{
			this.timeleft -= Time.deltaTime;
			// Each frame adds timeScale/deltaTime: sixty frames of 1/60 s at timeScale 1 average
			// 60, and at timeScale 0.5 they report 30.
			this.accum += Time.timeScale / Time.deltaTime;
			this.frames++;
			if ((double)this.timeleft <= 0.0)
			{
				float num = (float)this.accum / (float)this.frames;
				string text = string.Format("FPS: {0:F2}\nTSM: {1}M\nTVM: {2}M\nHeap: {3}M/{4}M", new object[]
				{
					num,
					SystemInfo.systemMemorySize,
					SystemInfo.graphicsMemorySize,
					Profiler.GetMonoUsedSize() / 1024u / 1024u,
					Profiler.GetMonoHeapSize() / 1024u / 1024u
				});
				this.labText.text = text;
				if (num < 10f)
				{
					this.labText.color = Color.red;
				}
				else if (num < 30f)
				{
					this.labText.color = Color.yellow;
				}
				else
				{
					this.labText.color = Color.green;
				}
				this.timeleft = this.updateInterval;
				this.accum = 0f;
				this.frames = 0;
			}
		}
	}
}
