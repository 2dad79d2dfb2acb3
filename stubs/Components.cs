// Stand-in for the Unity 4 engine's built-in components and assets (Animation, AudioSource, Camera,
// Physics, Rigidbody, Collider, GUIText, textures, materials). Not the engine: a plain replacement
// with the members the game calls. Nothing is drawn or heard; sounds are printed as they play.
using System;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	/// <summary>Clips by name; one plays at a time.</summary>
	public class Animation : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, AnimationClip> clips = new System.Collections.Generic.Dictionary<string, AnimationClip>();
		public WrapMode wrapMode;
		internal string playing;
		double since;
		WrapMode playMode;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		/// <summary>Starts the clip unless it is already playing.</summary>
		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) {
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			if (!IsPlaying(animation)) {
				playing = animation;
				since = Engine.time;
				playMode = wrapMode;
			}
			return true;
		}

		/// <summary>A WrapMode.Once clip stops once its length has run.</summary>
		public bool IsPlaying(string name)
		{
			return playing == name && (playMode != WrapMode.Once || Engine.time - since < clips[name].length);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Prints each sound it plays; isPlaying holds while the clip given to Play lasts.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		double playedAt = double.NegativeInfinity;

		public bool isPlaying { get { return clip != null && Engine.time - playedAt < clip.length; } }
		public void Play()
		{
			playedAt = Engine.time;
			Sound(clip, volume);
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Sound(clip, volumeScale * volume); }

		void Sound(AudioClip clip, float level)
		{
			if (clip == null)
				Debug.Log("PlayOneShot was called with a null AudioClip.");
			else
				Debug.Log("sound " + clip.name + " from " + gameObject.name + (AudioListener.volume == 0 ? " (muted)" : string.Format(" (volume {0:F1})", level * AudioListener.volume)));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A sphere round its object's position; the shape that Physics.Raycast tests.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Engine.objects) {
				SphereCollider c = go.GetComponent<SphereCollider>();
				if (c == null || !c.enabled || !go.activeInHierarchy)
					continue;
				Vector3 toCentre = go.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float off = Vector3.Dot(toCentre, toCentre) - along * along;
				if (off > c.radius * c.radius)
					continue;
				float d = along - (float)Math.Sqrt(c.radius * c.radius - off);
				if (d < 0 || d >= hitInfo.distance)
					continue;
				hitInfo = new RaycastHit { collider = c, distance = d };
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>A perspective camera looking along its forward axis; screen points from the bottom left.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get {
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float aspect { get { return Screen.width / (float)Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * tanHalf * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * tanHalf) + 1) / 2 * Screen.height, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * tanHalf * aspect, (position.y / Screen.height * 2 - 1) * tanHalf, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class Material : Object { }

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
