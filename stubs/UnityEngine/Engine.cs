// Stand-in for the Unity player's engine loop: levels and their builders, prefabs, messages found by name,
// coroutines, Invoke, Instantiate and Destroy, and the frame. Engine is the host's side; the game never names it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public bool stopped; }
		class Timed { public float at; public Object owner; public Action act; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timed> timed = new List<Timed>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		internal static int pendingLevel = -1;

		/// <summary>True once Application.Quit was called.</summary>
		public static bool quit;

		public static void AddLevel(int index, Action build) { levels[index] = build; }

		/// <summary>Destroys every scene object, runs the level's builder, then wakes what it made in creation order.</summary>
		public static void Load(int index)
		{
			pendingLevel = -1;
			foreach (var go in objects.ToArray()) Kill(go);
			routines.Clear();
			timed.Clear();
			doomed.Clear();
			Physics.contacts.Clear();
			building = true;
			try { levels[index](); }
			finally { building = false; }
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray()) Wake(c);
		}

		/// <summary>Makes go and its children an asset: out of the scene, never woken or updated, kept across loads.</summary>
		public static void Prefab(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (var b in Behaviours())
				if (!b.started && b.enabled && Alive(b)) { b.started = true; Send(b, "Start"); }
			foreach (var b in Behaviours())
				if (b.started && b.enabled && Alive(b)) Send(b, "Update");
			foreach (var r in routines.ToArray())
			{
				if (r.stopped) continue;
				if (!Alive(r.owner)) routines.Remove(r);
				else Step(r);
			}
			foreach (var b in Behaviours())
				if (b.started && b.enabled && Alive(b)) Send(b, "LateUpdate");
			// Physics steps once per frame here, after LateUpdate. Unity instead runs its
			// fixed-timestep physics before Update, possibly several times or not at all in one
			// frame.
			Physics.Step();
			foreach (var t in timed.ToArray())
				if (Time.time >= t.at && timed.Remove(t) && t.owner) t.act();
			foreach (var o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			Input.buttons.Clear();
			Input.keys.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		static bool Alive(Component c) { return c && c.gameObject.activeInHierarchy; }
		static MonoBehaviour[] Behaviours() { return Live().OfType<MonoBehaviour>().ToArray(); }
		internal static IEnumerable<Component> Live() { return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToArray(); }

		internal static void Wake(Component c)
		{
			if (building || c.awoken || c.owner.asset || !c.owner.activeInHierarchy) return;
			c.awoken = true;
			if (c is MonoBehaviour) Send(c, "Awake");
		}

		internal static void WakeTree(GameObject go)
		{
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (var child in go.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		/// <summary>Calls the method of that name nearest the component's own type; an exception is logged and play goes on.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			var type = c.GetType();
			string key = type.FullName + "." + message + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (; method == null && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); }
			if (!more) routines.Remove(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var r in routines.Where(r => r.owner == owner).ToArray()) { r.stopped = true; routines.Remove(r); }
		}

		internal static void After(float seconds, Object owner, Action act)
		{
			timed.Add(new Timed { at = Time.time + seconds, owner = owner, act = act });
		}

		internal static void Destroy(Object obj, float t)
		{
			if (t <= 0) doomed.Add(obj);
			else After(t, obj, () => Kill(obj));
		}

		static void Kill(Object obj)
		{
			if (!obj) return;
			obj.destroyed = true;
			var c = obj as Component;
			if (c != null) { c.owner.components.Remove(c); return; }
			var go = (GameObject)obj;
			foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (var part in go.components) part.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			var component = original as Component;
			var source = component != null ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Repoint(c, map);
			WakeTree(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (var c in source.components.Where(c => !(c is Transform))) map[c] = go.Attach(c.Copy());
			foreach (var child in source.transform.children) Copy(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Points fields, arrays and lists that held objects of the copied hierarchy at their copies.</summary>
		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(c, mapped);
					else if (value is IList && typeof(Object).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments().FirstOrDefault()))
					{
						var list = (IList)value;
						var copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(f.FieldType, list);
						for (int i = 0; i < copy.Count; i++)
							if (copy[i] != null && map.TryGetValue((Object)copy[i], out mapped)) copy[i] = mapped;
						f.SetValue(c, copy);
					}
				}
		}

		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Press(string button) { Input.buttons.Add(button); }
		public static void Press(KeyCode key) { Input.keys.Add(key); }
		public static void NameLayer(int layer, string name) { LayerMask.names[layer] = name; }
	}
}
