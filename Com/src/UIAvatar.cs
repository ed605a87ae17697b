using UnityEngine;

/// <summary>
/// Makes a 3D model shown in the interface react to a tap: it says its voice line (the clip that
/// Util.onUIAvatarAudioLoaded put on its AudioSource) and plays its "win" pose, then goes back to
/// "idle1". Util.onUIAvatarAudioLoaded adds it to the model.
/// </summary>
public class UIAvatar : MonoBehaviour
{
	public void OnClick()
	{
		AudioSource voice = GetComponent<AudioSource>();
		if (voice != null && voice.clip != null)
		{
			voice.Play();
		}

		Animation anim = GetComponent<Animation>();
		if (anim != null && anim.GetClip("win") != null)
		{
			anim.Play("win", PlayMode.StopAll);
			if (anim.GetClip("idle1") != null)
			{
				anim.CrossFadeQueued("idle1", 0.1f);
			}
		}
	}
}
