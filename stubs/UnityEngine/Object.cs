// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour (no engine here: see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// This gives the bare name. Unity's Object.ToString adds the type in parentheses after the
		/// name.
		/// </summary>
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { if ((object)obj != null) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			// Any original that is not a GameObject, a Component included, throws here with the
			// null message. Unity can also instantiate a Component, which copies its GameObject
			// and returns the copied component.
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>();
			GameObject copy = CopyHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation.Value; }
			foreach (object o in map.Values)
				if (o is Component c && !(c is Transform)) RemapFields(c, map);
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and unserialized ones included, and
				// shares lists and other reference objects with the original. Unity's Instantiate
				// copies only serialized fields.
				var clone = (Component)c.ShallowCopy();
				clone.gameObject = go;
				clone.OnCopied();
				go.components.Add(clone);
				if (clone is MonoBehaviour mb) Engine.behaviours.Add(mb);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CopyHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		static void RemapFields(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Array a)
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
					else if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
				}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, asset, keepOnLoad;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (!value) Engine.coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			var list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		/// <summary>
		/// Inactive children are searched as well. Unity's default overload skips components on
		/// inactive GameObjects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var list = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
				if ((found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
			return null;
		}

		public T GetComponentInParent<T>() where T : class
		{
			// The walk up ignores whether each GameObject is active. Unity's default
			// GetComponentInParent returns components on active GameObjects only.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) received |= Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		internal virtual void OnCopied() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it runs no OnEnable or OnDisable. In Unity, enabled is
		/// a property that sends those messages.
		/// </summary>
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && !gameObject.asset && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal double resumeTime;
		internal int resumeFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void OnCopied() { started = false; }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
			return Engine.StartCoroutine(this, methodName, routine);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, null, routine); }
		public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == (object)this && c.methodName == methodName); }
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == (object)this); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
