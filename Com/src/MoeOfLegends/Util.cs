/*
 * Shared static helpers used across the game. Layer numbers are paired with their bit masks, and
 * static slots hold the manager objects that other code assigns; only nguiExtraMan creates itself.
 * The helpers convert between Unix milliseconds and DateTime through one UTC epoch, search or
 * relayer transform trees breadth-first, store "don't show again" flags in PlayerPrefs, and
 * project points onto rays. The on…Loaded methods share one resource-callback signature. They act
 * only once progress reaches 1, then attach the loaded asset to the UI object passed in userData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MoeOfLegends
{
	public static partial class Util
	{
		/// <summary>
		/// Each mask equals 1 shifted left by its layer number, for example layer 10 gives 1
		/// &lt;&lt; 10 = 1024, so each pair must change together.
		/// </summary>
		public static readonly int DEFAULT_LAYER_MASK = 1;

		public static readonly int DEFAULT_LAYER = 0;

		public static readonly int NGUI_LAYER_MASK = 256;

		public static readonly int NGUI_LAYER = 8;

		public static readonly int NGUI2_LAYER_MASK = 512;

		public static readonly int NGUI2_LAYER = 9;

		public static readonly int PLAYER_LAYER_MASK = 1024;

		public static readonly int PLAYER_LAYER = 10;

		public static readonly int PICKABLE_LAYER_MASK = 2048;

		public static readonly int PICKABLE_LAYER = 11;

		public static readonly int WALKABLE_LAYER_MASK = 4096;

		public static readonly int WALKABLE_LAYER = 12;

		/// <summary>
		/// Backing fields for the properties below; all except _nguiExtraMan stay null until some
		/// caller assigns them.
		/// </summary>
		private static NGUIExtraMan _nguiExtraMan = null;

		private static SettingMan _settingMan = null;

		private static ConfMan _confMan = null;

		private static RandNameMan _randNameMan = null;

		private static GameMan _gameMan = null;

		private static ServerMan _srvMan = null;

		private static ResourceMan _resMan = null;

		private static SceneMan _sceneMan = null;

		private static DebugPanel _debugPanel = null;

		/// <summary>
		/// Both time conversions measure from this UTC instant.
		/// </summary>
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private static Dictionary<string, int> wm;

		public static NGUIExtraMan nguiExtraMan
		{
			get
			{
				// Lazily creates the instance on first read, and again after null is assigned.
				if (Util._nguiExtraMan == null)
				{
					Util._nguiExtraMan = new NGUIExtraMan();
				}
				return Util._nguiExtraMan;
			}
			set
			{
				Util._nguiExtraMan = value;
			}
		}

		public static SettingMan settingMan
		{
			get
			{
				// This and the following manager properties are plain pass-throughs that return
				// null until something sets them.
				return Util._settingMan;
			}
			set
			{
				Util._settingMan = value;
			}
		}

		public static ConfMan confMan
		{
			get
			{
				return Util._confMan;
			}
			set
			{
				Util._confMan = value;
			}
		}

		public static RandNameMan randNameMan
		{
			get
			{
				return Util._randNameMan;
			}
			set
			{
				Util._randNameMan = value;
			}
		}

		public static GameMan gameMan
		{
			get
			{
				return Util._gameMan;
			}
			set
			{
				Util._gameMan = value;
			}
		}

		public static ServerMan srvMan
		{
			get
			{
				return Util._srvMan;
			}
			set
			{
				Util._srvMan = value;
			}
		}

		public static ResourceMan resMan
		{
			get
			{
				return Util._resMan;
			}
			set
			{
				Util._resMan = value;
			}
		}

		public static SceneMan sceneMan
		{
			get
			{
				return Util._sceneMan;
			}
			set
			{
				Util._sceneMan = value;
			}
		}

		public static DebugPanel debugPanel
		{
			get
			{
				return Util._debugPanel;
			}
			set
			{
				Util._debugPanel = value;
			}
		}

		public static string _(string msg)
		{
			return I18n._(msg);
		}

		/// <summary>
		/// Matching is case-sensitive: null, "enus" or any other unlisted code falls back to 0, the
		/// same index as "enUS".
		/// </summary>
		public static int langToIndex(string lang)
		{
			if (lang == null)
			{
				return 0;
			}
			switch (lang)
			{
				case "enUS":
					return 0;

				case "zhCN":
					return 1;

				case "zhTW":
					return 2;

				case "ko":
					return 3;
			}
			return 0;
		}

		public static DateTime unixTimeInMillisToDateTime(long unixtimeInMillis)
		{
			// The milliseconds are added in UTC and only then converted to local time; for example
			// 86400000 gives one day after the epoch, shown in the local zone.
			return Util.Epoch.AddMilliseconds(unixtimeInMillis).ToLocalTime();
		}

		/// <summary>
		/// The DateTime is moved to UTC before subtracting, so a local DateTime gives the same
		/// count the inverse method read; a UTC DateTime is used as it is.
		/// </summary>
		public static long dateTimeToUnixTimeInMillis(DateTime dateTime)
		{
			TimeSpan subValue = dateTime.ToUniversalTime() - Util.Epoch;
			// The cast drops any fraction of a millisecond.
			return (long)subValue.TotalMilliseconds;
		}

		public static long getTodayBeginForUnixTime()
		{
			// DateTime.Today is local midnight, so in a UTC+8 zone the result lies 28800000 ms
			// before the UTC day boundary.
			return Util.dateTimeToUnixTimeInMillis(DateTime.Today.Date);
		}

		/// <summary>
		/// Searches breadth-first starting with parent itself, so parent can be the match and
		/// shallower matches win over deeper ones. Mode 1 tests a name prefix, mode 2 a suffix, and
		/// any other value exact equality. It returns null when nothing matches.
		/// </summary>
		public static Transform getChildBone(Transform parent, string name, int mode = 0)
		{
			Transform retVal = null;
			Queue<Transform> queue = new Queue<Transform>();
			queue.Enqueue(parent);
			while (queue.Count > 0)
			{
				Transform t = queue.Dequeue();
				bool exp = false;
				switch (mode)
				{
					case 1:
						exp = t.gameObject.name.StartsWith(name);
						break;

					case 2:
						exp = t.gameObject.name.EndsWith(name);
						break;

					default:
						exp = t.gameObject.name.Equals(name);
						break;
				}
				if (exp)
				{
					retVal = t;
					break;
				}
				
				// Children are queued only for nodes that did not match, because the search stops
				// at the first match.
				foreach (Transform ch in t)
				{
					queue.Enqueue(ch);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns null both when no transform matches and when the match has no component of type
		/// T.
		/// </summary>
		public static T getChildComponent<T>(Transform parent, string name, int mode = 0) where T : Component
		{
			Transform bone = Util.getChildBone(parent, name, mode);
			if (bone != null)
			{
				T com = bone.GetComponent<T>();
				return com;
			}
			return null;
		}

		/// <summary>
		/// Assigns the layer to root and every descendant, visiting them level by level.
		/// </summary>
		public static void setLayer(Transform root, int layer)
		{
			Queue<Transform> queue = new Queue<Transform>();
			queue.Enqueue(root);
			while (queue.Count > 0)
			{
				Transform s = queue.Dequeue();
				s.gameObject.layer = layer;
				foreach (Transform transform in s)
				{
					queue.Enqueue(transform);
				}
			}
		}

		public static bool getNotShowAgainVariable(string key)
		{
			// A missing key reads as 1, so the flag defaults to false. true is stored as 0,
			// inverted against the usual 1-for-true.
			return PlayerPrefs.GetInt(key, 1) == 0;
		}

		public static void setNotShowAgainVariable(string key, bool value)
		{
			PlayerPrefs.SetInt(key, (!value) ? 1 : 0);
		}

		public static string escapeURL(string url)
		{
			// Only spaces are encoded; every other character, including other reserved ones,
			// passes through unchanged.
			url = url.Replace(" ", "%20");
			return url;
		}

		public static bool isInputGUI()
		{
			// True only while NGUI's selected object exists and carries a UIInput component.
			return UICamera.selectedObject != null && UICamera.selectedObject.GetComponent<UIInput>() != null;
		}

		public static Vector3 pointProjectionOnRay(Ray ray, Vector3 p)
		{
			// Projects onto the whole line, so points behind the origin are allowed. Dividing by
			// the squared direction length means direction need not be unit length. Example:
			// origin 0, direction (2,0,0) and p (3,4,0) give 6 / 4 = 1.5, so the result is
			// (3,0,0).
			return ray.origin + Vector3.Dot(p - ray.origin, ray.direction) / Vector3.Dot(ray.direction, ray.direction) * ray.direction;
		}

		public static float pointDistanceToRay(Ray ray, Vector3 p)
		{
			// With the same example the distance is |(0,4,0)| = 4.
			return (p - Util.pointProjectionOnRay(ray, p)).magnitude;
		}

		public static void onUIAvatarLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
		{
			if (progress >= 1f)
			{
				if (asset != null)
				{
					// userData must be the Transform that will hold the avatar; anything else
					// skips placement without an error.
					Transform parent = userData as Transform;
					if (parent != null && parent && parent.gameObject)
					{
						// Children are collected first and detached afterwards, because
						// reparenting inside the foreach would change the collection being
						// enumerated.
						BetterList<Transform> childs = new BetterList<Transform>();
						foreach (Transform child in parent)
						{
							childs.Add(child);
							UnityEngine.Object.Destroy(child.gameObject);
						}
						int i = 0;
						int imax = childs.size;
						while (i < imax)
						{
							// Destroy is deferred to the end of the frame, so detaching here makes
							// the new avatar child 0 at once for the animation and audio
							// callbacks.
							childs[i].parent = null;
							i++;
						}
						MOLMob tPrefab = asset as MOLMob;
						MOLMob tmpObj = UnityEngine.Object.Instantiate(tPrefab) as MOLMob;
						tmpObj.name = objectName;
						Transform t = tmpObj.transform;
						t.parent = parent;
						t.localPosition = Vector3.zero;
						t.localRotation = Quaternion.identity;
						// The instance sits at the parent's origin but keeps the prefab's own
						// scale, and then moves to NGUI_LAYER together with all its descendants.
						t.localScale = tPrefab.CachedTr.localScale;
						Util.setLayer(t, Util.NGUI_LAYER);
					}
					return;
				}
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}

		public static void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
		{
			if (progress >= 1f)
			{
				AnimationClip ac = asset as AnimationClip;
				if (ac != null)
				{
					Transform parent = userData as Transform;
					if (parent != null && parent && parent.gameObject != null && parent.childCount > 0)
					{
						// Activates the holder and plays the clip on its first child, stopping any
						// other clips. It then adds a clip named "win" from the same bundle
						// without playing it.
						parent.gameObject.SetActive(true);
						Transform child = parent.GetChild(0);
						child.animation.AddClip(ac, ac.name);
						child.animation.Play(ac.name, PlayMode.StopAll);

						AnimationClip ac2 = assetBundle.Load("win", typeof(AnimationClip)) as AnimationClip;
						if (ac2 != null)
							child.animation.AddClip(ac2, ac2.name);
					}
					return;
				}
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}

		public static void onUIAvatarAudioLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
		{
			if (progress >= 1f)
			{
				AudioClip ac = asset as AudioClip;
				if (ac != null)
				{
					Transform parent = userData as Transform;
					if (parent != null && parent && parent.gameObject && parent.childCount > 0)
					{
						// Works on the first child, which onUIAvatarLoaded leaves as the avatar.
						// It adds an AudioSource that holds the clip without playing on awake,
						// plus a UIAvatar if one is missing.
						Transform child = parent.GetChild(0);
						child.gameObject.AddComponent<AudioSource>();
						child.audio.playOnAwake = false;
						child.audio.clip = ac;
						if (child.gameObject.GetComponent<UIAvatar>() == null)
						{
							child.gameObject.AddComponent<UIAvatar>();
						}
					}
					return;
				}
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}

		public static void onUITextureLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
		{
			if (progress >= 1f)
			{
				if (asset != null)
				{
					UITexture uiTexture = userData as UITexture;
					if (uiTexture != null && uiTexture.cachedGameObject)
					{
						// An asset that is not a Texture2D becomes null here, which clears the
						// texture.
						Texture tex = (asset as Texture2D);
						uiTexture.mainTexture = tex;
					}
					return;
				}
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}

		internal static void onUISpriteLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
		{
			if (progress >= 1f)
			{
				if (asset != null)
				{
					// userData is expected to be a UISpriteLoadedUserData carrying the target
					// sprite and the sprite name.
					Util.UISpriteLoadedUserData data = userData as Util.UISpriteLoadedUserData;
					if (data.uiSprite != null && data.uiSprite.cachedGameObject)
					{
						UIAtlas uiAtlas = asset as UIAtlas;
						if (uiAtlas != null)
						{
							data.uiSprite.atlas = uiAtlas;
							data.uiSprite.spriteName = data.spriteName;
							UIButton uiButton = data.uiSprite.cachedTransform.parent.GetComponent<UIButton>();
							// When the parent's UIButton tweens this sprite, all four state
							// sprites get the same name, so the button keeps showing it in every
							// state.
							if (uiButton != null && uiButton.tweenTarget == data.uiSprite.cachedGameObject)
							{
								uiButton.normalSprite = data.spriteName;
								uiButton.hoverSprite = data.spriteName;
								uiButton.pressedSprite = data.spriteName;
								uiButton.disabledSprite = data.spriteName;
							}
						}
						else
						{
							Debug.LogError("The asset isn't UIAtlas.");
						}
					}
					return;
				}
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}

		public static int randValue(int max)
		{
			// The int overload excludes max, so randValue(3) returns 0, 1 or 2.
			return UnityEngine.Random.Range(0, max);
		}

		/// <summary>
		/// Carries the target sprite and the sprite name to onUISpriteLoaded through the loader's
		/// userData argument.
		/// </summary>
		public class UISpriteLoadedUserData
		{
			public UISprite uiSprite;

			public string spriteName;

			public UISpriteLoadedUserData(UISprite uiSprite, string spriteName)
			{
				this.uiSprite = uiSprite;
				this.spriteName = spriteName;
			}
		}
	}
}
