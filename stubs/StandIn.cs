// Stand-in only: the host's side of the Unity stand-in. The program that plays Unity's part calls
// Frame, Run and Send, and registers resources and scene builders; tests start from Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class StandIn
{
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
	internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>One frame: Start, Update, due invokes, tweens, physics, LateUpdate, then due destroys.</summary>
	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		foreach (MonoBehaviour b in Live())
		{
			if (!b.started && Alive(b))
			{
				b.started = true;
				Call(b, "Start");
			}
		}
		Each("Update");
		foreach (MonoBehaviour b in Live())
		{
			foreach (var invoke in b.invokes.ToList())
			{
				if (invoke.time <= Time.time && Alive(b) && b.invokes.Remove(invoke))
				{
					if (invoke.rate > 0f)
					{
						b.invokes.Add((invoke.method, invoke.time + invoke.rate, invoke.rate));
					}
					Call(b, invoke.method);
				}
			}
		}
		DG.Tweening.Tween.Update(deltaTime);
		// Physics and trigger messages run once per frame, after Update and the tweens, using the
		// frame's deltaTime. Unity steps physics at a fixed timestep before Update.
		Physics(deltaTime);
		Each("LateUpdate");
		foreach (var entry in destroyQueue.Where(d => d.time <= Time.time).ToList())
		{
			destroyQueue.Remove(entry);
			DestroyNow(entry.obj);
		}
	}

	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60f); i++)
		{
			Frame(1f / 60f);
		}
	}

	/// <summary>A message from the device, such as OnApplicationPause or OnApplicationFocus, to every behaviour.</summary>
	public static void Send(string message, params object[] args)
	{
		foreach (MonoBehaviour b in Live())
		{
			Call(b, message, args);
		}
	}

	public static void AddResource(string path, Object asset) => resources[path] = asset;

	public static void AddScene(string name, Action builder) => scenes[name] = builder;

	public static void Reset()
	{
		foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
		{
			DestroyNow(g);
		}
		destroyQueue.Clear();
		resources.Clear();
		scenes.Clear();
		touching.Clear();
		DG.Tweening.Tween.playing.Clear();
		Time.time = 0f;
	}

	internal static void LoadScene(string name)
	{
		foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
		{
			DestroyNow(g);
		}
		// The registered builder runs at once, inside this call, whereas Unity finishes a
		// LoadScene in the next frame. An unregistered name only clears the scene.
		scenes.GetValueOrDefault(name)?.Invoke();
	}

	static bool Alive(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

	static List<MonoBehaviour> Live() =>
		objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

	static void Each(string message)
	{
		foreach (MonoBehaviour b in Live())
		{
			if (Alive(b))
			{
				Call(b, message);
			}
		}
	}

	static void Call(object target, string name, params object[] args)
	{
		if (!methods.TryGetValue((target.GetType(), name + args.Length), out MethodInfo method))
		{
			for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
			{
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			}
			methods[(target.GetType(), name + args.Length)] = method;
		}
		method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	internal static void Awaken(GameObject g)
	{
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
		{
			if (!b.awoken && b)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}
		foreach (Transform child in g.transform.children.ToList())
		{
			if (child.gameObject.activeSelf)
			{
				Awaken(child.gameObject);
			}
		}
	}

	/// <summary>Non-kinematic bodies fall and move; sphere colliders, one a trigger, that start to overlap send OnTriggerEnter.</summary>
	static void Physics(float deltaTime)
	{
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
		{
			body.velocity += new Vector3(0f, -9.81f, 0f) * deltaTime;
			body.transform.position += body.velocity * deltaTime;
		}
		SphereCollider[] colliders = Object.FindObjectsOfType<SphereCollider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			for (int j = i + 1; j < colliders.Length; j++)
			{
				SphereCollider a = colliders[i], b = colliders[j];
				Vector3 distance = a.transform.position - b.transform.position;
				// Only sphere pairs are tested, and neither needs a Rigidbody. Unity sends trigger
				// messages only when one of the pair has a Rigidbody.
				bool overlap = (a.isTrigger || b.isTrigger) && distance.magnitude < a.radius + b.radius;
				if (!overlap)
				{
					// Separating sends nothing here, where Unity sends OnTriggerExit. Dropping the
					// pair lets a later overlap send OnTriggerEnter again.
					touching.Remove((a, b));
				}
				else if (touching.Add((a, b)))
				{
					Deliver(a.gameObject, b);
					Deliver(b.gameObject, a);
				}
			}
		}
	}

	static void Deliver(GameObject target, Collider other)
	{
		foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
		{
			if (Alive(b))
			{
				Call(b, "OnTriggerEnter", other);
			}
		}
	}

	static void DestroyNow(Object obj)
	{
		if (obj is GameObject g)
		{
			foreach (Transform child in g.transform.children.ToList())
			{
				DestroyNow(child.gameObject);
			}
			g.transform.parent?.children.Remove(g.transform);
			objects.Remove(g);
			g.components.ForEach(c => c.destroyed = true);
		}
		else if (obj is Component c)
		{
			c.gameObject.components.Remove(c);
		}
		obj.destroyed = true;
	}

	/// <summary>
	/// Copies a GameObject with its children. Components are made anew and take the public and
	/// [SerializeField] fields of their originals; references into the copied hierarchy point at the
	/// copies. The copy is active, and Awake runs once every field is set.
	/// </summary>
	internal static GameObject Clone(GameObject original)
	{
		var map = new Dictionary<Object, Object>();
		GameObject copy = CopyTree(original, null, map);
		copy.name = original.name + "(Clone)";
		foreach (var pair in map.Where(p => p.Key is Component).ToList())
		{
			CopyFields(pair.Key, pair.Value, map);
		}
		// The copy is always made active, unlike Unity's Instantiate, which leaves the copy of an
		// inactive original inactive.
		copy.SetActive(true);
		return copy;
	}

	static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
	{
		var copy = new GameObject(original.name) { tag = original.tag, active = parent != null && original.active };
		copy.transform.parent = parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localRotation = original.transform.localRotation;
		map[original] = copy;
		map[original.transform] = copy.transform;
		foreach (Component component in original.components.Where(c => !(c is Transform)))
		{
			map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
		}
		foreach (Transform child in original.transform.children)
		{
			CopyTree(child.gameObject, copy.transform, map);
		}
		return copy;
	}

	internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
	{
		for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
					&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
				{
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}
	}

	static object CopyValue(object value, Dictionary<Object, Object> map)
	{
		if (value is Object o)
		{
			return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
		}
		if (value is Array array)
		{
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
			{
				copy.SetValue(CopyValue(array.GetValue(i), map), i);
			}
			return copy;
		}
		Type type = value?.GetType();
		if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
		{
			object copy = Activator.CreateInstance(type);
			CopyFields(value, copy, map);
			return copy;
		}
		// A List<T> field returns the same list, so original and copy share it; Unity gives the
		// copy its own list.
		return value;
	}
}
