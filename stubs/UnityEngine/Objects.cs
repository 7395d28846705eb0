// Stand-in for the Unity engine (not the engine): objects, game objects, components, scripts and
// transforms, as far as the game's scripts and the example use them. EnginePlayer plays them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal readonly int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null and is false, as in the engine; Equals stays by reference.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a && !b) || (a && ReferenceEquals(a, b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return EnginePlayer.Instantiate(original, null); }
		/// <summary>
		/// The rotation is ignored; Unity gives the copy this rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EnginePlayer.Instantiate(original, position); }
		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object { return EnginePlayer.Find<T>(includeInactive); }
		public static void Destroy(Object obj) { EnginePlayer.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object target) { (target as GameObject ?? ((Component)target).gameObject).keep = true; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, keep, prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EnginePlayer.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				EnginePlayer.Activate(this);
			} else if (was && !activeInHierarchy) {
				// No OnDisable is sent here; Unity sends it to the enabled scripts of a game
				// object that stops being active in the hierarchy.
				EnginePlayer.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return default(T);
		}

		public bool CompareTag(string t) { return tag == t; }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour mb in EnginePlayer.Scripts(this)) {
				received |= EnginePlayer.Call(mb, methodName, out _);
			}
			if (!received) {
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find(string name) { return EnginePlayer.FindActive(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return EnginePlayer.FindActive(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EnginePlayer.scene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public bool CompareTag(string t) { return go.CompareTag(t); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EnginePlayer.StartRoutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			EnginePlayer.Call(this, methodName, out object routine);
			return EnginePlayer.StartRoutine(this, routine as IEnumerator, methodName);
		}

		// Stops only the coroutines started by this name, as the engine does.
		public void StopCoroutine(string methodName) { EnginePlayer.routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.name == methodName); }

		public void Invoke(string methodName, float time) { EnginePlayer.invokes.Add(new Coroutine { owner = this, name = methodName, resume = EnginePlayer.now + time }); }
		public void CancelInvoke(string methodName) { EnginePlayer.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double resume;
		internal bool endOfFrame;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public enum Space { World, Self }

	/// <summary>World position is the parent's plus the local one; rotations are kept as Euler angles.</summary>
	public sealed class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			// Parent rotation and scale are ignored; Unity's world position applies both.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Vector3 lossyScale { get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; } }

		public void Translate(Vector3 translation) { position += translation; }
		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
		/// <summary>
		/// relativeTo is ignored; Unity turns about world axes for World and about local axes for
		/// Self.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo) { eulerAngles += eulers; }

		// The pivot moves with the angle only when it is off the object; the scripts turn about their own position.
		public void RotateAround(Vector3 point, Vector3 axis, float angle) { eulerAngles += axis * angle; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float toDegrees = 180f / (float)Math.PI;
			eulerAngles = new Vector3(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees, (float)Math.Atan2(d.x, d.z) * toDegrees, 0);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are dropped; Unity keeps them in the attribute's min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
