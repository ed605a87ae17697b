/*
 * Every updateInterval seconds, writes a memory report to labText: Mono and Unity heap totals in
 * KB, then each Unity object type ordered by instance count, or by summed runtime size in bytes
 * when isCount is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NGUIExtraDetectLeaksLabel : MonoBehaviour
{
	public float updateInterval = 1f;

	public bool isCount = true;

	public bool isAllType;

	private float timeleft;

	public UILabel labText;

	private void Update()
	{
		if (this.labText != null)
		{
			this.timeleft -= Time.deltaTime;
			if ((double)this.timeleft <= 0.0)
			{
				// isAllType uses Resources.FindObjectsOfTypeAll, which also returns assets and
				// hidden objects; otherwise only loaded active objects are scanned.
				UnityEngine.Object[] array = (!this.isAllType) ? UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Object)) : Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
				Dictionary<string, int> dictionary = new Dictionary<string, int>();
				foreach (UnityEngine.Object @object in array)
				{
					string key = @object.GetType().ToString();
					if (dictionary.ContainsKey(key))
					{
						if (this.isCount)
						{
							dictionary[key]++;
						}
						else
						{
							dictionary[key] += Profiler.GetRuntimeMemorySize(@object);
						}
					}
					else if (this.isCount)
					{
						dictionary[key] = 1;
					}
					else
					{
						dictionary[key] = Profiler.GetRuntimeMemorySize(@object);
					}
				}
				List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>(dictionary);
				// Comparing nextPair against firstPair sorts descending, so the heaviest types
				// come first.
				list.Sort((KeyValuePair<string, int> firstPair, KeyValuePair<string, int> nextPair) => nextPair.Value.CompareTo(firstPair.Value));
				string text = string.Empty;
				text += "Allocated Mono Heap: ";
				text = string.Concat(new object[]
				{
					text,
					Profiler.GetMonoHeapSize() / 1024u,
					"K\n",
					"Allocated Mono Used: ",
					Profiler.GetMonoUsedSize() / 1024u,
					"K\n",
					"Mono Memory: ",
					GC.GetTotalMemory(false) / 1024L,
					"K\n",
					"Unity Memory: ",
					Profiler.usedHeapSize / 1024u,
					"K\n"
				});
				foreach (KeyValuePair<string, int> current in list)
				{
					text = string.Concat(new object[]
					{
						text,
						current.Key,
						": ",
						current.Value,
						(!this.isCount) ? "B\n" : "\n"
					});
				}
				this.labText.text = text;
				// timeleft starts at zero, so the first report appears on the first Update.
				this.timeleft = this.updateInterval;
			}
		}
	}
}
