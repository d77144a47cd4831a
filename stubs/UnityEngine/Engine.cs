// Stand-in for the game engine's player loop (UnityEngine): frames, lifecycle messages, Destroy,
// Instantiate's copy, scenes and the host entry (EngineHost) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static int loading;
		internal static List<Component> pending = new List<Component>();
		internal static string nextScene;
		internal static bool inFrame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo Method(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo m))
			{
				for (Type x = t; x != null && m == null; x = x.BaseType)
				{
					m = x.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= 1);
				}
				methods[(t, name)] = m;
			}
			return m;
		}

		internal static void Call(Component c, MethodInfo m, object[] args = null)
		{
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		// A message's argument as the parameter's type, or null when it does not convert.
		internal static object Convert(object value, Type t)
		{
			try
			{
				return t.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return null;
			}
		}

		internal static void Message(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Call(c, m);
		}

		internal static void Added(Component c)
		{
			if (loading > 0) pending.Add(c);
			else Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c is Behaviour b && !b.awoken && !b.destroyed && b.gameObject.InScene && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Message(b, "Awake");
				if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
			}
		}

		internal static void Flush()
		{
			List<Component> list = pending;
			pending = new List<Component>();
			foreach (Component c in list) Wake(c);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (!go.InScene) return;
			foreach (Transform t in go.transform.Tree().ToArray())
			{
				if (t.gameObject != go && !t.gameObject.activeSelfFlag) continue;
				foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToArray())
				{
					if (!b.awoken) { if (active) Added(b); }
					else if (b.enabledFlag) Message(b, active ? "OnEnable" : "OnDisable");
				}
			}
		}

		// Inside a frame the object goes at the frame's end, as in the engine.
		internal static void Destroy(Object obj)
		{
			if (obj is null) return;
			// Outside a frame the object goes at once, whereas Unity always delays Destroy until
			// after the current update loop.
			if (!inFrame) DestroyNow(obj);
			else doomed.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			// A Transform reaching this method is only marked destroyed and stays on its object,
			// whereas Unity refuses to destroy a Transform and logs an error.
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.Tree().Reverse().ToArray())
				{
					Kill(t.gameObject);
				}
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				Stop(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Stop(c);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Stop(Component c)
		{
			if (c is Behaviour b && b.awoken)
			{
				if (b.enabledFlag && b.gameObject.activeInHierarchy) Message(b, "OnDisable");
				Message(b, "OnDestroy");
			}
		}

		// Instantiate: copies the tree, remaps the fields that point inside it, then wakes the copy.
		internal static Object Clone(Object original, Transform parent, bool worldStays)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			loading++;
			GameObject copy;
			try
			{
				copy = CopyTree(src, map);
				foreach (KeyValuePair<object, object> p in map.ToArray())
				{
					if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
				}
				if (parent != null) copy.transform.SetParent(parent, worldStays);
			}
			finally
			{
				loading--;
			}
			if (loading == 0) Flush();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name + (map.Count == 0 ? "(Clone)" : ""));
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			RectTransform s = (RectTransform)src.transform, d = (RectTransform)go.transform;
			d.localPosition = s.localPosition;
			d.localRotation = s.localRotation;
			d.localScale = s.localScale;
			d.sizeDelta = s.sizeDelta;
			map[s] = d;
			foreach (Component c in src.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pending.Add(n);
			}
			foreach (Transform child in s.children)
			{
				CopyTree(child.gameObject, map).transform.SetParent(d, false);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool engine = t.Assembly == typeof(Engine).Assembly && !(src is MonoBehaviour);
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && !(t == typeof(Behaviour))) continue;
					if (t == typeof(Behaviour) && f.Name != nameof(Behaviour.enabledFlag)) continue;
					if (Copyable(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static bool Copyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l) n.Add(CopyValue(o, map));
				return n;
			}
			object d = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, d, map);
			return d;
		}

		internal static void Frame()
		{
			inFrame = true;
			Time.Advance();
			Behaviour[] live = objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToArray();
			foreach (Behaviour b in live)
			{
				if (b.awoken && !b.started && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Message(b, "Start");
				}
			}
			foreach (Behaviour b in live)
			{
				if (b.started && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "Update");
			}
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
			{
				invokes.Remove(i);
				MethodInfo m = Method(i.owner.GetType(), i.method);
				if (i.owner && m != null) Call(i.owner, m);
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.Ready()) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (AudioSource a in live.OfType<AudioSource>()) a.Advance(Time.unscaledDeltaTime);
			foreach (Behaviour b in live)
			{
				if (b.started && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "LateUpdate");
			}
			foreach (UI.Graphic g in live.OfType<UI.Graphic>().Where(g => g.dirty && !g.destroyed)) g.Rebuild();
			inFrame = false;
			foreach (Object d in doomed.ToArray()) DestroyNow(d);
			doomed.Clear();
			Input.down.Clear();
			Input.down.UnionWith(Input.next);
			Input.next.Clear();
			if (nextScene != null)
			{
				string s = nextScene;
				nextScene = null;
				LoadNow(s);
			}
		}

		internal static void LoadNow(string name)
		{
			if (!EngineHost.scenes.TryGetValue(name, out Action build)) throw new ArgumentException("no scene " + name);
			foreach (GameObject go in objects.Where(g => g.transform.parentT == null && !g.asset && !g.keep).ToArray())
			{
				DestroyNow(go);
			}
			coroutines.RemoveAll(c => !c.owner);
			invokes.RemoveAll(i => !i.owner);
			Console.WriteLine("scene " + name);
			loading++;
			try
			{
				build();
			}
			finally
			{
				loading--;
			}
			Flush();
		}
	}

	/// <summary>The host's entry: registers scenes and prefabs, loads scenes, runs frames, sets the network.</summary>
	public static class EngineHost
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static string dataFolder;
		public static bool Online = true;

		public static string DataFolder
		{
			get
			{
				dataFolder ??= Environment.GetEnvironmentVariable("WORDGAME_DATA") ?? System.IO.Path.Combine(Environment.CurrentDirectory, "data");
				System.IO.Directory.CreateDirectory(dataFolder);
				return dataFolder;
			}
			set
			{
				dataFolder = value;
				PlayerPrefs.Load();
			}
		}

		/// <summary>The objects of the loaded scene and those kept across scenes, inactive ones too.</summary>
		public static IEnumerable<GameObject> SceneObjects => Engine.objects.Where(g => g.InScene).ToArray();

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static void RegisterPrefab(string name, Object asset) => prefabs[name] = asset;

		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void LoadScene(string name) => Engine.LoadNow(name);
		public static void Step() => Engine.Frame();

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--) Engine.Frame();
		}

		public static void PressKey(KeyCode key) => Input.next.Add(key);

		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.Where(g => !g.asset && g.transform.parentT == null).ToArray())
			{
				Engine.DestroyNow(go);
			}
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.doomed.Clear();
			Engine.pending.Clear();
			Engine.nextScene = null;
			Input.down.Clear();
			Input.next.Clear();
			Time.Reset();
			Online = true;
		}
	}
}
