// Stand-in for the Unity engine (UnityEngine and its UI, EventSystems and SceneManagement parts):
// the object model, components and services that the game calls, with Unity's semantics where the
// game relies on them. Frames, physics and scenes are run by StandIn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => this == o as Object;
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go)
			{
				return (T)(Object)StandIn.Clone(go);
			}
			Object copy = (Object)Activator.CreateInstance(original.GetType());
			StandIn.CopyFields(original, copy, null);
			copy.name = original.name + "(Clone)";
			return (T)copy;
		}

		public static void Destroy(Object obj, float t = 0f) => StandIn.destroyQueue.Add((obj, Time.time + t));

		/// <summary>
		/// There is no root check here, so a child, or a component on a child, is marked kept.
		/// Unity applies DontDestroyOnLoad only to root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			StandIn.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			StandIn.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy)
			{
				StandIn.Awaken(this);
			}
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Attach((Component)Activator.CreateInstance(typeof(T)));
			if (activeInHierarchy)
			{
				StandIn.Awaken(this);
			}
			return component;
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? transform.children
			.Where(c => c.gameObject.activeInHierarchy).Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	/// <summary>
	/// This stub has no scale, so a world position is the parent's position plus its rotated local
	/// position. Unity also applies the parents' scale.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world pose, as Unity's parent setter does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => parentTransform == null ? this : parentTransform.root;
		/// <summary>
		/// Only direct children are matched, by whole name. Unity's Find also takes a path such as
		/// "A/B", which finds nothing here.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<(string method, float time, float rate)> invokes = new List<(string, float, float)>();

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, 0f));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));
		public void CancelInvoke() => invokes.Clear();
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// The instance is built with plain construction, so unlike in Unity no Awake or OnEnable
		/// runs on it.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		public Vector3 position => transform.position;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Camera : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	/// <summary>Nothing is drawn, so there are no particles to clear or emit.</summary>
	public class ParticleSystem : Component
	{
		public void Clear() { }
		public void Play() { }
	}

	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No sound is made: Play prints the clip's name.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// The flag stays true until Stop is called. In Unity it turns false by itself when a clip
		/// that does not loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[audio] " + clip?.name + (loop ? " (loop)" : ""));
		}

		public void Stop() => isPlaying = false;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		/// <summary>
		/// The path can be set here, while Unity's persistentDataPath is read-only.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistent-data");
		public static void Quit() => StandIn.Send("OnApplicationQuit");
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// Public properties are written here as well, which Unity's JsonUtility never serializes.
		/// </summary>
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => StandIn.resources.GetValueOrDefault(path) as T;
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
	}

	public class Text : MonoBehaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => StandIn.LoadScene(sceneName);
	}
}
