// Stand-in for the Unity engine's components, not the engine itself: no renderer, physics solver,
// animation state machine or audio output. Each member does the plain thing its caller relies on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A plain orthographic camera: world units per pixel are 2 * orthographicSize / Screen.height,
	/// centred on the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		private float unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * unit, transform.position.y + (p.y - Screen.height / 2f) * unit, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3((p.x - transform.position.x) / unit + Screen.width / 2f, (p.y - transform.position.y) / unit + Screen.height / 2f, p.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material;
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer { }

	public class GUITexture : Behaviour { }

	public class AudioClip : Object { }

	public class RuntimeAnimatorController : Object { }

	/// <summary>
	/// Prints the name of each clip it plays while not muted.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Say(clip);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			Say(clip);
		}

		private void Say(AudioClip clip)
		{
			if (!mute) {
				Console.WriteLine("sound: " + clip.name);
			}
		}
	}

	/// <summary>
	/// Keeps the parameters set on it; the current state is the one the host puts it in with Play,
	/// Idle at first.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		private string state = "Idle";
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public bool GetBool(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) && (bool)value;
		}

		public void Rebind()
		{
			parameters.Clear();
		}

		public void Play(string stateName)
		{
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string name;

		public AnimatorStateInfo(string name)
		{
			this.name = name;
		}

		public bool IsName(string name)
		{
			return name == this.name;
		}
	}

	/// <summary>
	/// Keeps its velocity; nothing moves bodies.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class Collider2D : Behaviour
	{
		internal virtual Vector2 box { get { return Vector2.zero; } }

		internal float Distance(Vector2 p)
		{
			float dx = Math.Max(Math.Abs(p.x - transform.position.x) - box.x / 2, 0);
			float dy = Math.Max(Math.Abs(p.y - transform.position.y) - box.y / 2, 0);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;

		internal override Vector2 box { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 box { get { return new Vector2(2 * radius, 2 * radius); } }
	}

	/// <summary>
	/// Sent by the host with OnCollisionEnter2D.
	/// </summary>
	public class Collision2D
	{
		public readonly Collider2D collider;

		public Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	/// <summary>
	/// Queries only: a collider's shape is the box around it.
	/// </summary>
	public static class Physics2D
	{
		private static Collider2D Nearby(Vector2 point, float radius, int layerMask)
		{
			return GameObject.all.Where(g => g.activeInHierarchy && ((layerMask >> g.layer) & 1) != 0)
				.SelectMany(g => g.components.OfType<Collider2D>())
				.FirstOrDefault(c => c.enabled && c.Distance(point) <= radius);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Nearby(point, radius, layerMask);
		}

		/// <summary>
		/// Only the zero direction that the scripts use: the hit is the collider under the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = Nearby(origin, 0, ~0) };
		}
	}

	/// <summary>
	/// The sign-in service, not rebuilt: sign-in and reports succeed; what was reported is kept and
	/// printed, and the leaderboard and achievements screens print it.
	/// </summary>
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		private static readonly Dictionary<string, string> scores = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> achievements = new Dictionary<string, string>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Report(scores, board, "score " + score, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report(achievements, achievementID, progress + "%", callback);
		}

		private static void Report(Dictionary<string, string> kept, string id, string what, Action<bool> callback)
		{
			kept[id] = what;
			Console.WriteLine("reported " + id + ": " + what);
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("leaderboard: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value)));
		}

		internal static void Clear()
		{
			scores.Clear();
			achievements.Clear();
		}

		public class LocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Console.WriteLine("signed in");
				callback(true);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The host selects a button while a touch is over it, and clears the selection afterwards.
	/// </summary>
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return currentSelectedGameObject != null;
		}
	}
}
