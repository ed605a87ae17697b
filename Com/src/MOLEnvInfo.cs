using UnityEngine;

/// <summary>
/// Marks one environment (its lights and effects) of a scene's environment prefab; a prefab may
/// carry several, one per variant. apply makes this one the scene's environment: it is shown and
/// the other environments under the same parent are hidden.
/// </summary>
public class MOLEnvInfo : MonoBehaviour
{
	public void apply()
	{
		Transform parent = transform.parent;
		if (parent != null)
		{
			foreach (Transform sibling in parent)
			{
				MOLEnvInfo other = sibling.GetComponent<MOLEnvInfo>();
				if (other != null && other != this)
				{
					sibling.gameObject.SetActive(false);
				}
			}
		}
		gameObject.SetActive(true);
	}
}
