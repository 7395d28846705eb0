// Stand-in for the Unity player loop (not the engine): levels, frames on simulated time, script
// messages, coroutines, Invoke, Instantiate and 2D physics enter events. Single thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EnginePlayer
	{
		public const float FrameTime = 1 / 60f;

		/// <summary>Builds a level's objects; set by the program that plays the game.</summary>
		public static Action<int> levelBuilder;
		public static int loadedLevel { get; private set; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Coroutine> invokes = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static double now;
		static int? pendingLevel;
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Drops every object and timer, as a fresh start of the game does.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			scene.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			touching.Clear();
			pendingLevel = null;
			now = 0;
			Time.timeScale = 1;
			Input.Release();
			Input.EndFrame();
		}

		internal static void LoadLevel(int level) { pendingLevel = level; }

		/// <summary>Marks an object built by a level builder as an asset: outside the level until instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject part in Tree(go)) {
				part.prefab = true;
				scene.Remove(part);
			}
			return go;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) {
				Frame();
			}
		}

		/// <summary>One frame; input, such as a button's press, is handled after Start and before Update.</summary>
		public static void Frame(Action input = null)
		{
			now += Time.deltaTime;
			// Only Start and Update are sent by these loops; Unity also sends FixedUpdate and
			// LateUpdate each frame.
			foreach (MonoBehaviour mb in Scripts()) {
				if (mb.awoken && !mb.started && mb.enabled && Live(mb)) {
					mb.started = true;
					Call(mb, "Start", out _);
				}
			}
			input?.Invoke();
			foreach (MonoBehaviour mb in Scripts()) {
				if (mb.started && mb.enabled && Live(mb)) {
					Call(mb, "Update", out _);
				}
			}
			// A coroutine started during this frame's Update that yields null is stepped again by
			// this loop in the same frame; in Unity it resumes on the next frame.
			foreach (Coroutine r in routines.ToArray()) {
				if (!r.endOfFrame && r.resume <= now + 1e-5) {
					Step(r);
				}
			}
			foreach (Coroutine i in invokes.Where(i => i.resume <= now + 1e-5).OrderBy(i => i.resume).ToArray()) {
				invokes.Remove(i);
				if (i.owner) {
					Call(i.owner, i.name, out _);
				}
			}
			// Physics runs once a frame, after Update and the coroutines; Unity steps it on a
			// fixed timestep before Update.
			Physics();
			foreach (Coroutine r in routines.Where(r => r.endOfFrame).ToArray()) {
				Step(r);
			}
			Input.EndFrame();
			foreach (Object o in destroyQueue.ToArray()) {
				DestroyNow(o);
			}
			destroyQueue.Clear();
			if (pendingLevel.HasValue) {
				Load(pendingLevel.Value);
			}
		}

		static void Load(int level)
		{
			pendingLevel = null;
			foreach (GameObject go in scene.ToArray()) {
				if (!go.transform.parent && !go.keep) {
					DestroyNow(go);
				}
			}
			int first = scene.Count;
			levelBuilder(level);
			loadedLevel = level;
			foreach (GameObject go in scene.Skip(first).ToArray()) {
				if (go.activeInHierarchy) {
					Wake(go, true);
				}
			}
		}

		static void Wake(GameObject go, bool onlyNew)
		{
			foreach (MonoBehaviour mb in Scripts(go)) {
				if (!go.activeInHierarchy || (onlyNew && mb.awoken)) {
					continue;
				}
				if (!mb.awoken) {
					mb.awoken = true;
					Call(mb, "Awake", out _);
				}
				if (mb.enabled) {
					Call(mb, "OnEnable", out _);
				}
			}
		}

		internal static void Activate(GameObject go)
		{
			if (go.prefab) {
				return;
			}
			foreach (GameObject part in Tree(go)) {
				if (part.activeInHierarchy) {
					Wake(part, false);
				}
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent here; Unity sends OnDestroy to a destroyed script, and
		/// OnDisable to an enabled one.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject part in Tree((GameObject)o)) {
				part.destroyed = true;
				part.components.ForEach(pc => pc.destroyed = true);
				scene.Remove(part);
			}
			Transform t = ((GameObject)o).transform;
			if (t.parentTransform) {
				t.parentTransform.children.Remove(t);
			}
		}

		static List<GameObject> Tree(GameObject go)
		{
			var all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToArray()) {
				all.AddRange(Tree(child.gameObject));
			}
			return all;
		}

		internal static IEnumerable<MonoBehaviour> Scripts(GameObject go) { return go.components.OfType<MonoBehaviour>().ToArray(); }
		static MonoBehaviour[] Scripts() { return scene.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray(); }
		static bool Live(MonoBehaviour mb) { return mb && mb.gameObject.activeInHierarchy; }
		internal static T[] Find<T>(bool includeInactive) where T : Object
		{
			return scene.Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
		}

		internal static GameObject FindActive(Predicate<GameObject> match) { return scene.Find(go => go.activeInHierarchy && match(go)); }

		/// <summary>Calls a script's method by name, private ones included; an exception is printed and play goes on.</summary>
		internal static bool Call(MonoBehaviour mb, string name, out object result, params object[] args)
		{
			result = null;
			var key = (mb.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = mb.GetType(); t != null && m == null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				}
				methods[key] = m;
			}
			if (m == null) {
				return false;
			}
			try {
				result = m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) {
				return null;
			}
			if (!owner.gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			var r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			if (!routines.Contains(r)) {
				return;
			}
			bool more = false;
			if (Live(r.owner)) {
				try {
					more = r.routine.MoveNext();
				} catch (Exception e) {
					Console.WriteLine("Exception in " + r.owner.GetType().Name + " coroutine: " + e);
				}
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			r.endOfFrame = r.routine.Current is WaitForEndOfFrame;
			r.resume = now + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			foreach (KeyValuePair<object, object> pair in map.ToArray()) {
				if (!(pair.Key is Transform) && pair.Key is Component) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			Activate(copy);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			copy.transform.parentTransform = parent;
			if (parent) {
				parent.children.Add(copy.transform);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components) {
				if (c is Transform) {
					map[c] = copy.transform;
				} else {
					var cc = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(cc);
					map[c] = cc;
				}
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Every field but the engine's own bookkeeping; references inside the copied tree point at the copies.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsDefined(typeof(NonSerializedAttribute))) {
						// Private fields are copied too; Unity's Instantiate copies only
						// serialized fields, public ones or those marked SerializeField, and
						// leaves the rest as a new instance has them.
						f.SetValue(to, MapValue(f.GetValue(from), map));
					}
				}
			}
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null) {
				return null;
			}
			if (map.TryGetValue(value, out object mapped)) {
				return mapped;
			}
			if (value is Array a) {
				var copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) {
					copy.SetValue(MapValue(a.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(MapValue(item, map));
				}
				return copy;
			}
			return value;
		}

		static void Physics()
		{
			// Bodies move only by their velocity; Unity also adds gravity, whose scale is 1 by
			// default.
			foreach (Rigidbody2D body in Find<Rigidbody2D>(false)) {
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			Collider2D[] colliders = ActiveColliders();
			var overlapping = new HashSet<long>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					// Any two enabled colliders on different objects meet here, with or without a
					// Rigidbody2D; Unity sends these messages only when at least one of the two
					// has a Rigidbody2D.
					if (a.gameObject == b.gameObject || !Physics2D.Overlap(a.Shape(), b.Shape())) {
						continue;
					}
					long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
					overlapping.Add(key);
					if (!touching.Contains(key)) {
						entered.Add((a, b));
					}
				}
			}
			touching = overlapping;
			// Only enter messages are sent; Unity also sends the Stay and Exit messages for both
			// collisions and triggers.
			foreach ((Collider2D a, Collider2D b) in entered) {
				if (a.isTrigger || b.isTrigger) {
					Send(a, "OnTriggerEnter2D", b);
					Send(b, "OnTriggerEnter2D", a);
				} else {
					Send(a, "OnCollisionEnter2D", new Collision2D(b));
					Send(b, "OnCollisionEnter2D", new Collision2D(a));
				}
			}
		}

		static void Send(Collider2D to, string message, object argument)
		{
			foreach (MonoBehaviour mb in Scripts(to.gameObject)) {
				Call(mb, message, out _, argument);
			}
		}

		internal static Collider2D[] ActiveColliders() { return Find<Collider2D>(false).Where(c => c.enabled).ToArray(); }
	}
}
