// Stand-in for the Unity engine's objects, components and life cycle. Nothing is drawn: objects keep
// what the game sets, and Engine runs the messages (Awake, OnEnable, OnDisable, Start, Update) as Unity does.
// A scene is not written: a component's null serialized fields get blank placeholders (see Engine.Fill).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }

		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj);
		public static T FindObjectOfType<T>() where T : Object => Engine.live.OfType<T>().FirstOrDefault(c => !c.destroyed);

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>Stands for whatever the scene or a prefab would have put here.</summary>
		public bool placeholder;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public IEnumerable<Component> Components => components;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>() where T : class
		{
			var c = components.OfType<T>().FirstOrDefault();
			if (c == null && placeholder && typeof(Component).IsAssignableFrom(typeof(T)))
				c = (T)(object)Engine.Add(this, typeof(T));
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T));
		public Component AddComponent(Type type) => Engine.Add(this, type);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent { get => _parent; set => SetParent(value); }
		public int childCount => children.Count;
		/// <summary>A placeholder stands for a prefab's whole tree: a child it lacks is a blank placeholder.</summary>
		public Transform GetChild(int index)
		{
			while (gameObject.placeholder && children.Count <= index) new GameObject("child" + children.Count) { placeholder = true }.transform.SetParent(this);
			return children[index];
		}
		/// <summary>The world position: the parents' scales count in it, as in Unity (rotation aside).</summary>
		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.WorldScale, localPosition);
			set
			{
				if (_parent is null) { localPosition = value; return; }
				var s = _parent.WorldScale;
				localPosition = Vector3.Scale(value - _parent.position, new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
			}
		}
		Vector3 WorldScale => _parent is null ? localScale : Vector3.Scale(_parent.WorldScale, localScale);
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
		public void Rotate(Vector3 euler) => eulerAngles += euler;

		public void SetParent(Transform newParent)
		{
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = newParent;
			newParent?.children.Add(this);
			Engine.ActiveChanged(gameObject, was);
		}

		public void SetSiblingIndex(int index)
		{
			if (_parent is null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>The engine's part: object creation, placeholders, messages and the frame loop.</summary>
	public static class Engine
	{
		/// <summary>Number of placeholders an empty serialized list gets: above the highest index src/ reads.</summary>
		public const int ListPlaceholders = 25;
		/// <summary>Lists whose entries the scene fixes otherwise ("Type.field": the entries' names, so their number), set by the player.</summary>
		public static readonly Dictionary<string, string[]> ListNames = new Dictionary<string, string[]>();
		internal static readonly List<Component> live = new List<Component>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly Stack<Type> filling = new Stack<Type>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading, levelWanted;
		static DateTime lastFrame = DateTime.Now;

		/// <summary>Where Debug.Log and the printed exceptions go.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>Loads the scene again after Application.LoadLevel has cleared every object.</summary>
		public static Action LoadScene;
		public static int Frame { get; private set; }

		public static IEnumerable<Component> Live => live.Where(c => !c.destroyed);

		/// <summary>Between BeginLoad and EndLoad, Awake waits; EndLoad calls Awake for all, then OnEnable for the active.</summary>
		public static void BeginLoad() => loading = true;

		public static void EndLoad()
		{
			loading = false;
			var list = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (var mb in list) Awake(mb);
		}

		internal static Component Add(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			live.Add(c);
			Fill(c);
			if (c is MonoBehaviour mb)
			{
				if (loading) pendingAwake.Add(mb);
				else Awake(mb);
			}
			return c;
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.gameObject.activeInHierarchy && mb.enabled) Send(mb, "OnEnable");
		}

		/// <summary>Gives each null serialized field of a GameObject or component type a blank placeholder, named
		/// after the field, under the component's object (unless the game sets that field itself), and a serialized
		/// list of such a type ListPlaceholders of them, named 1, 2, … or as ListNames gives (unless the game fills that list itself); a
		/// field whose type is a live singleton of the game points at it, and a field of a type already being filled
		/// higher up stays null.</summary>
		static void Fill(Component c)
		{
			var type = c.GetType();
			if (type.Assembly == typeof(Engine).Assembly) return;
			filling.Push(type);
			try
			{
				for (var t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						var ft = f.FieldType;
						if (f.GetValue(c) == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Serializable(ft.GetGenericArguments()[0]))
							f.SetValue(c, Activator.CreateInstance(ft)); // Unity creates a serialized list
						if (f.GetValue(c) == null && !Assigned(f))
							f.SetValue(c, Placeholder(ft, f.Name, c.transform));
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) is IList list && list.Count == 0 && !Grown(f))
						{
							var et = ft.GetGenericArguments()[0];
							if (!Serializable(et)) continue;
							if (!ListNames.TryGetValue(t.Name + "." + f.Name, out var names)) names = Numbered(ListPlaceholders);
							foreach (var entry in names) list.Add(Placeholder(et, entry, c.transform));
						}
					}
			}
			finally { filling.Pop(); }
		}

		/// <summary>The names 1, 2, … count.</summary>
		public static string[] Numbered(int count) => Enumerable.Range(1, count).Select(i => i.ToString()).ToArray();

		static HashSet<FieldInfo> grown, assigned;

		/// <summary>Whether the game's own code sets this field of a GameObject or component type: it is set at run
		/// time, and a scene leaves it empty.</summary>
		static bool Assigned(FieldInfo field)
		{
			Grown(field);
			return assigned.Contains(field);
		}

		/// <summary>Whether the game's own code adds to this list field: such a list is filled at run time, and a
		/// scene leaves it empty. Found by reading the game's IL for a List Add/Insert/AddRange call shortly after
		/// a load of the field.</summary>
		static bool Grown(FieldInfo field)
		{
			if (grown != null) return grown.Contains(field);
			grown = new HashSet<FieldInfo>();
			assigned = new HashSet<FieldInfo>();
			var module = field.Module;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var type in module.Assembly.GetTypes())
				foreach (var m in type.GetMethods(all).Cast<MethodBase>().Concat(type.GetConstructors(all)))
				{
					var il = m.GetMethodBody()?.GetILAsByteArray();
					if (il == null) continue;
					var loaded = new List<(FieldInfo, int)>();
					for (int i = 0; i + 4 < il.Length; i++)
					{
						int token = BitConverter.ToInt32(il, i + 1);
						try
						{
							if (il[i] == 0x7D && module.ResolveField(token) is FieldInfo set && Serializable(set.FieldType)) assigned.Add(set);
							else if (il[i] == 0x7B || il[i] == 0x7E)
							{
								var f = module.ResolveField(token);
								if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) loaded.Add((f, i));
							}
							else if ((il[i] == 0x6F || il[i] == 0x28) && loaded.Count > 0 && module.ResolveMethod(token) is MethodBase call
								&& (call.Name == "Add" || call.Name == "Insert" || call.Name == "AddRange"))
								foreach (var (f, at) in loaded)
									if (i - at < 200 && f.FieldType == call.DeclaringType) grown.Add(f);
						}
						catch (Exception) { }
					}
				}
			return grown.Contains(field);
		}

		static bool Serializable(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

		static object Placeholder(Type t, string name, Transform parent)
		{
			if (t == typeof(GameObject))
			{
				var go = new GameObject(name) { placeholder = true, active = false };
				go.transform.SetParent(parent);
				return go;
			}
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || filling.Contains(t)) return null;
			var single = Singleton(t);
			if (single != null) return single;
			var obj = new GameObject(name) { placeholder = true };
			obj.transform.SetParent(parent);
			return t == typeof(Transform) ? obj.transform : Add(obj, t);
		}

		/// <summary>The static _instance (or _intance, as some classes spell it) that a game singleton declares.</summary>
		public static FieldInfo InstanceField(Type t) =>
			t.GetField("_instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			?? t.GetField("_intance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

		static Component Singleton(Type t) =>
			InstanceField(t) is FieldInfo f && f.GetValue(null) is Component s && !s.destroyed ? s : null;

		/// <summary>NGUITools.AddChild: a new active object under parent with a new component of each type prefab holds.</summary>
		public static GameObject Clone(GameObject parent, GameObject prefab)
		{
			var go = new GameObject(prefab?.name ?? "New Game Object") { placeholder = prefab == null || prefab.placeholder };
			if (parent != null)
			{
				if (parent.placeholder && !parent.active) parent.SetActive(true);
				go.transform.SetParent(parent.transform);
			}
			if (prefab != null)
				foreach (var c in prefab.components.Where(c => !(c is Transform)).ToList())
					Add(go, c.GetType());
			return go;
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now != was) Visit(go, now ? "OnEnable" : "OnDisable");
		}

		static void Visit(GameObject go, string message)
		{
			if (!go.active) return;
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) Send(mb, message);
			foreach (var child in go.transform.children.ToList()) Visit(child.gameObject, message);
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Visit(go, "OnDisable");
				go.transform.parent?.children.Remove(go.transform);
				Kill(go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				live.Remove(c);
			}
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) { c.destroyed = true; live.Remove(c); }
			foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
		}

		/// <summary>Calls a message or a method by name on a component, as Unity or a button does; an exception is printed.</summary>
		public static object Send(Component c, string method, params object[] args)
		{
			var key = (c.GetType(), method + "/" + args.Length);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(c, args.Select((a, i) => Convert(a, m.GetParameters()[i].ParameterType)).ToArray()); }
			catch (TargetInvocationException e) { Print(c, method, e.InnerException); }
			catch (Exception e) { Print(c, method, e); }
			return null;
		}

		static object Convert(object a, Type t)
		{
			if (a is string s && t != typeof(string))
				return t == typeof(bool) ? bool.Parse(s) : t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
			return a;
		}

		static readonly HashSet<string> printed = new HashSet<string>();

		/// <summary>Prints an exception; the same one again from the same place is collapsed, as Unity's console does.</summary>
		public static void Print(string where, Exception e)
		{
			var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			var text = $"Exception in {where}: {e.GetType().Name}: {e.Message} {at}";
			if (printed.Add(text)) Output.WriteLine(text);
		}

		static void Print(Component c, string method, Exception e) => Print(c.GetType().Name + "." + method, e);

		/// <summary>One frame: Start before a behaviour's first Update, then Update for every active behaviour.</summary>
		public static void Tick()
		{
			var now = DateTime.Now;
			Time.deltaTime = (float)Math.Min((now - lastFrame).TotalSeconds, 0.1);
			lastFrame = now;
			Frame++;
			Input.BeginFrame();
			foreach (var c in live.ToList())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				if (!mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
				}
				if (!mb.destroyed) Send(mb, "Update");
			}
			if (levelWanted)
			{
				levelWanted = false;
				Clear();
				LoadScene?.Invoke();
			}
		}

		internal static void LoadLevel() => levelWanted = true;

		/// <summary>Destroys every object.</summary>
		public static void Clear()
		{
			foreach (var c in live) c.destroyed = true;
			foreach (var c in live) c.gameObject.destroyed = true;
			live.Clear();
			pendingAwake.Clear();
			printed.Clear();
		}
	}
}
