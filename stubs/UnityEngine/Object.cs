// Stand-in for the game engine's object model (UnityEngine): objects, components, the transform
// hierarchy, behaviours with their lifecycle, coroutines and Instantiate. No renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && go.transform.parent == null) go.keep = true;
			else Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type t)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.InScene && go.activeInHierarchy)
				{
					if (t.IsInstanceOfType(go)) return go;
					Component c = go.GetComponent(t);
					if (c != null) return c;
				}
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false);
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public enum PrimitiveType { Cube }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, asset, keep;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Engine.objects.Add(this);
			// Every GameObject here gets a RectTransform as its first component, which the
			// transform property relies on, unlike Unity, where a new GameObject gets a plain
			// Transform unless RectTransform is asked for.
			AddComponent(typeof(RectTransform));
			foreach (Type t in types)
			{
				if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
			}
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !destroyed && !transform.root.gameObject.asset;

		/// <summary>
		/// Only a collider is added here; Unity's CreatePrimitive also adds a mesh filter and a
		/// mesh renderer.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString(), type == PrimitiveType.Cube ? typeof(BoxCollider) : typeof(Collider));

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.Tree().Where(x => includeInactive || x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.GetComponents<T>()).ToArray();
		}

		/// <summary>
		/// A message that no component receives is silently dropped here, unlike Unity, whose
		/// SendMessage with its default options logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != (value == null ? 0 : 1) && !(value == null && ps.Length == 1 && ps[0].IsOptional)) continue;
					object arg = ps.Length == 0 ? null : value == null ? ps[0].DefaultValue : Engine.Convert(value, ps[0].ParameterType);
					if (ps.Length == 1 && arg == null && value != null) continue;
					Engine.Call(c, m, ps.Length == 0 ? null : new[] { arg });
					break;
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		/// <summary>
		/// Only the getter is overridden, so setting a component's name stores it on the component,
		/// where nothing reads it; in Unity that rename goes to the GameObject.
		/// </summary>
		public override string name
		{
			get { return gameObject.name; }
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true, awoken, started;

		/// <summary>
		/// Only a setter exists in this stub; Unity's enabled can also be read.
		/// </summary>
		public bool enabled
		{
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float waitUntil = -1f;
		object waiting;

		internal bool Ready()
		{
			if (waiting is WWW w) return w.isDone;
			if (waiting is Coroutine c) return c.done;
			return Time.time >= waitUntil;
		}

		internal void Step()
		{
			waiting = null;
			waitUntil = -1f;
			while (!done && stack.Count > 0)
			{
				if (!owner || !owner.gameObject.activeInHierarchy)
				{
					done = true;
					return;
				}
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					// As the engine does: the exception is logged and the coroutine ends; the frame goes on.
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner)
				{
					stack.Push(inner);
					continue;
				}
				if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
				else waiting = y;
				return;
			}
			done = true;
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public Transform root => parentT == null ? this : parentT.root;
		public Transform GetChild(int i) => children[i];

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
			{
				foreach (Transform d in c.Tree()) yield return d;
			}
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !wasActive);
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set
			{
				Quaternion p = parentT == null ? Quaternion.identity : parentT.rotation;
				localRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
			}
		}

		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Quaternion r = rotation;
			Vector3 v = new Quaternion(-r.x, -r.y, -r.z, r.w) * (p - position), s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
