// Plain stand-in for the engine core (namespace UnityEngine): objects, components and a small real
// hierarchy, real maths, settable time and input, and asset types that only hold their data.
// Rendering, physics and audio do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string nm = "";
		internal bool dead;
		// A component's name is its game object's name.
		public string name { get => this is Component c && c.go != null ? c.go.name : nm; set { if (this is Component c && c.go != null) c.go.name = value; else nm = value; } }
		/// <summary>
		/// A runtime hash code, which two live objects can share, unlike Unity's instance IDs,
		/// which are unique among loaded objects.
		/// </summary>
		public int GetInstanceID() => RuntimeHelpers.GetHashCode(this);
		// A destroyed object compares equal to null and converts to false.
		public static implicit operator bool(Object o) => o is not null && !o.dead;
		public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>
		/// The delay is ignored and the object goes at once; Unity waits until the end of the
		/// current frame, or longer when a delay is given.
		/// </summary>
		public static void Destroy(Object o, float t = 0f) => DestroyImmediate(o);
		public static void DestroyImmediate(Object o) { if (o) o.Kill(); }
		internal virtual void Kill() => dead = true;
		/// <summary>
		/// Empty here; in Unity the object is kept when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		// Components added; FindObjectsOfType drops the destroyed ones and skips inactive ones.
		internal static readonly List<Component> live = new List<Component>();
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			live.RemoveAll(c => !c);
			return live.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, true);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => (T)Copy(original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
		{
			var o = (T)Copy(original, parent, true);
			var t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}

		// Clones a game object hierarchy with its components (references inside the copy point to
		// the copy), then wakes it; any other object is copied member by member.
		static Object Copy(Object original, Transform parent, bool worldPositionStays)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.go;
			// Any object other than a Material or Mesh is copied shallowly, so a cloned Texture2D
			// shares its pixel array with the original and SetPixel on one changes both, unlike
			// Unity, whose clone is independent.
			if (src == null) { var o = original is Material m ? new Material(m) : original is Mesh me ? me.Clone() : (Object)original.MemberwiseClone(); o.nm = original.name + "(Clone)"; return o; }
			var map = new Dictionary<Object, Object>();
			var copy = CopyGo(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object r && map.TryGetValue(r, out var m)) f.SetValue(c, m);
			if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
			if (copy.activeInHierarchy) copy.Notify(true);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyGo(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false) { layer = src.layer, tag = src.tag, active = src.active };
			map[src] = go;
			foreach (var c in src.comps)
			{
				// A shallow copy: lists, arrays and other fields that are not engine objects stay
				// shared with the original, and private unserialised fields keep their values,
				// while Unity copies serialised fields and leaves the rest at their defaults.
				var k = (Component)c.MemberwiseClone();
				k.go = go;
				if (k is MonoBehaviour b) b.awoken = false;
				if (k is Transform t) { t.parentT = null; t.kids = new List<Transform>(); }
				go.comps.Add(k);
				map[c] = k;
			}
			foreach (var child in src.transform.kids)
			{
				var ct = CopyGo(child.go, map).transform;
				ct.parentT = go.transform; go.transform.kids.Add(ct);
			}
			return go;
		}

		// Runs a parameterless message method (Awake, OnEnable, ...) declared anywhere in the type's
		// chain; like the engine, an exception in it is logged and does not stop the caller.
		internal static void Send(object target, string method)
		{
			for (var t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(target, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return;
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true;
		public int layer;
		public string tag = "Untagged";

		internal GameObject(string name, bool withTransform) { this.name = name; if (withTransform) Attach(new Transform()); }
		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true) { foreach (var t in components) AddComponent(t); }

		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !dead && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		void Attach(Component c) { c.go = this; comps.Add(c); live.Add(c); }

		// Required components come first; a behaviour on an active object wakes at once, otherwise
		// when its object comes on.
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(transform) ? transform : Replace((Transform)Activator.CreateInstance(type, true));
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
			return c;
		}

		// Adding a RectTransform swaps it in for the plain Transform, keeping place and hierarchy.
		Transform Replace(Transform r)
		{
			var old = transform;
			r.go = this; r.localPosition = old.localPosition; r.localRotation = old.localRotation; r.localScale = old.localScale;
			r.parentT = old.parentT; r.kids = old.kids;
			if (r.parentT != null) r.parentT.kids[r.parentT.kids.IndexOf(old)] = r;
			foreach (var k in r.kids) k.parentT = r;
			comps[0] = r; old.dead = true;
			return r;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
		void Collect<T>(List<T> into, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			into.AddRange(comps.OfType<T>());
			foreach (var k in transform.kids.ToArray()) k.go.Collect(into, includeInactive);
		}
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (var t = transform; t != null; t = t.parentT)
				if ((includeInactive || t.go.activeInHierarchy) && t.go.GetComponent<T>() is T c) return c;
			return default;
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Notify(value);
		}

		// Tells the behaviours of this object and its active children that they came on or went off.
		internal void Notify(bool on)
		{
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray())
				if (on) b.Wake(); else if (b.enabled) Send(b, "OnDisable");
			foreach (var k in transform.kids.ToArray()) if (k.go.active) k.go.Notify(on);
		}

		internal override void Kill()
		{
			if (activeInHierarchy) Notify(false);
			transform.SetParent(null, false);
			Drop();
		}
		void Drop()
		{
			foreach (var k in transform.kids.ToArray()) k.go.Drop();
			foreach (var c in comps) { if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy"); c.dead = true; }
			dead = true;
		}
		internal void Remove(Component c) => comps.Remove(c);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
		internal override void Kill()
		{
			// Unity logs this error and goes on rather than throwing.
			if (this is Transform) throw new InvalidOperationException("Destroying the transform component is not permitted.");
			if (this is MonoBehaviour b && go.activeInHierarchy) { if (b.enabled) Send(b, "OnDisable"); if (b.awoken) Send(b, "OnDestroy"); }
			go.Remove(this);
			dead = true;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour b && go != null && go.activeInHierarchy) { if (value) b.Wake(); else Send(b, "OnDisable"); }
			}
		}
		public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		// Awake once, then OnEnable when enabled.
		internal void Wake()
		{
			if (!awoken) { awoken = true; Send(this, "Awake"); }
			if (enabled && go.activeInHierarchy) Send(this, "OnEnable");
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			var o = (T)Activator.CreateInstance(typeof(T), true);
			Send(o, "Awake"); Send(o, "OnEnable");
			return o;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool was = go != null && go.activeInHierarchy;
			parentT?.kids.Remove(this);
			parentT = p;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var s = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(s.x == 0 ? 0 : ws.x / s.x, s.y == 0 ? 0 : ws.y / s.y, s.z == 0 ? 0 : ws.z / s.z);
			}
			if (go != null && was != go.activeInHierarchy) go.Notify(!was);
		}
		public void SetAsLastSibling() { if (parentT != null) { parentT.kids.Remove(this); parentT.kids.Add(this); } }
		// Finds a child by name, or by a path of names separated by '/'.
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/')) if ((t = t.kids.FirstOrDefault(k => k.name == part)) == null) return null;
			return t;
		}

		public Vector3 position { get => parentT == null ? localPosition : parentT.TransformPoint(localPosition); set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		public Quaternion rotation { get => parentT == null ? localRotation : parentT.rotation * localRotation; set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 TransformPoint(Vector3 p) { var l = localPosition + localRotation * Vector3.Scale(localScale, p); return parentT == null ? l : parentT.TransformPoint(l); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
			return new Vector3(localScale.x == 0 ? 0 : l.x / localScale.x, localScale.y == 0 ? 0 : l.y / localScale.y, localScale.z == 0 ? 0 : l.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// anchoredPosition and the anchors are plain fields here: setting them does not move
		/// localPosition or position, whereas in Unity they place the transform within its parent.
		/// </summary>
		public Vector2 anchorMin = new Vector2(.5f, .5f), anchorMax = new Vector2(.5f, .5f), anchoredPosition, sizeDelta = new Vector2(100, 100), pivot = new Vector2(.5f, .5f);
		// The size stretches with the parent's between the anchors.
		public Rect rect
		{
			get
			{
				var s = sizeDelta + (parentT is RectTransform p ? Vector2.Scale(p.rect.size, anchorMax - anchorMin) : Vector2.zero);
				return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
			}
		}
	}

	public static class RectTransformUtility
	{
		// With no camera (an overlay canvas) screen and world space are the same.
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
			=> rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
	}

	// ---- maths ---------------------------------------------------------------------------------

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Infinity = float.PositiveInfinity, NegativeInfinity = float.NegativeInfinity, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int v) => Math.Abs(v);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float InverseLerp(float a, float b, float v) => a != b ? Clamp01((v - a) / (b - a)) : 0f;
		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);
		public static bool Approximately(float a, float b) => Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public struct Vector2 : IEquatable<Vector2>
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector2 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }
		public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1E-10f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public bool Equals(Vector2 o) => x == o.x && y == o.y;
		public override bool Equals(object o) => o is Vector2 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 : IEquatable<Vector3>
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1E-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public bool Equals(Vector3 o) => x == o.x && y == o.y && z == o.z;
		public override bool Equals(object o) => o is Vector3 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector4 : IEquatable<Vector4>
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Vector4 zero => default;
		public float sqrMagnitude => x * x + y * y + z * z + w * w;
		public static Vector4 operator +(Vector4 a, Vector4 b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
		public static Vector4 operator -(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
		public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
		public static bool operator ==(Vector4 a, Vector4 b) => (a - b).sqrMagnitude < 1E-10f;
		public static bool operator !=(Vector4 a, Vector4 b) => !(a == b);
		public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0f);
		public static implicit operator Vector3(Vector4 v) => new Vector3(v.x, v.y, v.z);
		public static implicit operator Vector4(Vector2 v) => new Vector4(v.x, v.y, 0f, 0f);
		public static implicit operator Vector2(Vector4 v) => new Vector2(v.x, v.y);
		public bool Equals(Vector4 o) => x == o.x && y == o.y && z == o.z && w == o.w;
		public override bool Equals(object o) => o is Vector4 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Quaternion : IEquatable<Quaternion>
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return n > 0 ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : q; }
		public Quaternion normalized { get { float m = (float)Math.Sqrt(Dot(this, this)); return m < Mathf.Epsilon ? identity : new Quaternion(x / m, y / m, z / m, w / m); } }
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * .5f, s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		// Rotation about Z, then X, then Y, as the engine composes Euler angles.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			from = from.normalized; to = to.normalized;
			float d = Vector3.Dot(from, to);
			if (d < -0.999999f)
			{
				var axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, from);
				return AngleAxis(180f, axis);
			}
			var c = Vector3.Cross(from, to);
			return new Quaternion(c.x, c.y, c.z, 1f + d).normalized;
		}
		public bool Equals(Quaternion o) => x == o.x && y == o.y && z == o.z && w == o.w;
		public override bool Equals(object o) => o is Quaternion q && Equals(q);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => $"({x:F5}, {y:F5}, {z:F5}, {w:F5})";
	}

	// Column-major 4x4 matrix: element (row r, column c) sits at index r + 4c.
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;
		float[] A() => new[] { m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33 };
		static Matrix4x4 M(float[] a) => new Matrix4x4 { m00 = a[0], m10 = a[1], m20 = a[2], m30 = a[3], m01 = a[4], m11 = a[5], m21 = a[6], m31 = a[7], m02 = a[8], m12 = a[9], m22 = a[10], m32 = a[11], m03 = a[12], m13 = a[13], m23 = a[14], m33 = a[15] };
		public static Matrix4x4 zero => default;
		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };
		public static Matrix4x4 operator *(Matrix4x4 l, Matrix4x4 r)
		{
			float[] a = l.A(), b = r.A(), o = new float[16];
			for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 4; k++) o[i + 4 * j] += a[i + 4 * k] * b[k + 4 * j];
			return M(o);
		}
		public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s)
		{
			Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
			return new Matrix4x4 { m00 = x.x, m10 = x.y, m20 = x.z, m01 = y.x, m11 = y.y, m21 = y.z, m02 = z.x, m12 = z.y, m22 = z.z, m03 = p.x, m13 = p.y, m23 = p.z, m33 = 1 };
		}
		public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		public Vector3 MultiplyVector(Vector3 p) => new Vector3(m00 * p.x + m01 * p.y + m02 * p.z, m10 * p.x + m11 * p.y + m12 * p.z, m20 * p.x + m21 * p.y + m22 * p.z);
		// Gauss-Jordan elimination; a singular matrix gives zero, as in the engine.
		public Matrix4x4 inverse
		{
			get
			{
				var a = A(); var g = new double[4, 8];
				for (int r = 0; r < 4; r++) { for (int c = 0; c < 4; c++) g[r, c] = a[r + 4 * c]; g[r, 4 + r] = 1; }
				for (int c = 0; c < 4; c++)
				{
					int p = c; for (int r = c + 1; r < 4; r++) if (Math.Abs(g[r, c]) > Math.Abs(g[p, c])) p = r;
					if (Math.Abs(g[p, c]) < 1e-12) return zero;
					for (int k = 0; k < 8; k++) (g[c, k], g[p, k]) = (g[p, k], g[c, k]);
					double d = g[c, c]; for (int k = 0; k < 8; k++) g[c, k] /= d;
					for (int r = 0; r < 4; r++) if (r != c) { double f = g[r, c]; for (int k = 0; k < 8; k++) g[r, k] -= f * g[c, k]; }
				}
				var o = new float[16];
				for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) o[r + 4 * c] = (float)g[r, 4 + c];
				return M(o);
			}
		}
	}

	public struct Color : IEquatable<Color>
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color yellow => new Color(1, .92156863f, .015686275f, 1);
		public static Color gray => new Color(.5f, .5f, .5f, 1);
		public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
		public static Color operator *(float d, Color x) => x * d;
		public static Color operator /(Color x, float d) => new Color(x.r / d, x.g / d, x.b / d, x.a / d);
		public static bool operator ==(Color x, Color y) => (Vector4)x == (Vector4)y;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
		public bool Equals(Color o) => r == o.r && g == o.g && b == o.b && a == o.a;
		public override bool Equals(object o) => o is Color c && Equals(c);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		static byte B(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Rect : IEquatable<Rect>
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin => Math.Min(x, x + width);
		public float yMin => Math.Min(y, y + height);
		public float xMax => Math.Max(x, x + width);
		public float yMax => Math.Max(y, y + height);
		public Vector2 position => new Vector2(x, y);
		public Vector2 size => new Vector2(width, height);
		public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
		public Vector2 min => new Vector2(xMin, yMin);
		public Vector2 max => new Vector2(xMax, yMax);
		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;
		public static bool operator ==(Rect a, Rect b) => a.Equals(b);
		public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
		public bool Equals(Rect o) => x == o.x && y == o.y && width == o.width && height == o.height;
		public override bool Equals(object o) => o is Rect r && Equals(r);
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * .5f; }
		public Vector3 size => extents * 2f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public void Encapsulate(Vector3 p) { Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p); extents = (hi - lo) * .5f; center = lo + extents; }
	}

	// ---- time, chance, log, input, application ---------------------------------------------------

	// The start program sets these as it steps its frames.
	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, fixedTime, timeScale = 1f, fixedDeltaTime = .02f;
		public static int frameCount;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float? real;
		// Runs on the wall clock unless set.
		public static float realtimeSinceStartup { get => real ?? (float)clock.Elapsed.TotalSeconds; set => real = value; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		/// <summary>
		/// NextDouble never gives 1, so value lies in [0, 1), while Unity's Random.value can return
		/// 1.
		/// </summary>
		public static float value => (float)rng.NextDouble();
		// Both ends are inclusive for floats; the maximum is exclusive for ints.
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Equals = 61, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
	}

	// Nothing is pressed unless the start program puts keys into these sets.
	public static class Input
	{
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode k) => Held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => Down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => Up.Contains(k);
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
	}

	public static class Application
	{
		public static bool isPlaying = true, isBatchMode;
		/// <summary>
		/// Fixed values; Unity reads version and productName from the player settings and dataPath
		/// from where the player is installed.
		/// </summary>
		public static string version = "1.0", productName = "Game", dataPath = AppContext.BaseDirectory, persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
		public static event Action quitting;
		/// <summary>
		/// Only raises quitting and the process goes on, whereas Unity ends the player.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}

	/// <summary>
	/// Fixed size; Unity reports the current screen or window resolution.
	/// </summary>
	public static class Screen { public static int width = 1920, height = 1080; }

	// ---- assets ----------------------------------------------------------------------------------

	public static class Resources
	{
		/// <summary>
		/// Always null, where Unity loads the asset at that path from a Resources folder.
		/// </summary>
		public static T Load<T>(string path) where T : Object => null;
		/// <summary>
		/// Always empty; Unity returns every loaded object of the type, inactive objects and assets
		/// included.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => new T[0];
	}

	// A bundle file that exists opens as an empty bundle: nothing inside can be read here.
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
		public T LoadAsset<T>(string name) where T : Object => null;
		public string[] GetAllAssetNames() => new string[0];
		public void Unload(bool unloadAllLoadedObjects) => dead = true;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Find makes a shader for any name not yet seen, so a non-null name never gives null,
		/// unlike Unity, which returns null for a shader it cannot find.
		/// </summary>
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		// Every name gives one shader object, found again by the same name.
		public static Shader Find(string name) => name == null ? null : known.TryGetValue(name, out var s) ? s : known[name] = new Shader { name = name };
	}

	// Keeps the properties set on it; HasProperty answers for those.
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		T Get<T>(string n) => props.TryGetValue(n, out var v) && v is T t ? t : default;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		/// <summary>
		/// True only for names set through the setters below; Unity answers from the properties its
		/// shader declares, set or not.
		/// </summary>
		public bool HasProperty(string n) => props.ContainsKey(n);
		public void SetColor(string n, Color v) => props[n] = v;
		public Color GetColor(string n) => Get<Color>(n);
		public void SetFloat(string n, float v) => props[n] = v;
		public float GetFloat(string n) => Get<float>(n);
		public void SetTexture(string n, Texture v) => props[n] = v;
		public Texture GetTexture(string n) => Get<Texture>(n);
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// Holds its pixels; Apply uploads nothing.
	public class Texture2D : Texture
	{
		Color[] px;
		public TextureFormat format;
		public bool isReadable = true;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The format and mip flag are only stored; pixels are kept as full Color values whatever
		/// the format, so an Alpha8 texture here keeps colour that Unity would drop.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; format = textureFormat; px = new Color[width * height]; }
		void Readable() { if (!isReadable) throw new InvalidOperationException("Texture '" + name + "' is not readable."); }
		/// <summary>
		/// Out-of-range coordinates are always clamped to the edge, while Unity clamps or repeats
		/// by the texture's wrap mode, which is Repeat by default.
		/// </summary>
		public Color GetPixel(int x, int y) { Readable(); return px[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { Readable(); if (x >= 0 && y >= 0 && x < width && y < height) px[y * width + x] = c; }
		public Color[] GetPixels() { Readable(); return (Color[])px.Clone(); }
		public void SetPixels(Color[] colors) { Readable(); if (colors.Length != px.Length) throw new ArgumentException("Array size must be at least width*height"); px = (Color[])colors.Clone(); }
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { if (makeNoLongerReadable) isReadable = false; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		// The pivot is given in 0..1 of the rect and kept in pixels, as the engine reports it.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> texture == null ? null : new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit };
	}

	// Keeps its geometry; the getters hand out copies, as the engine does.
	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		List<int[]> subs = new List<int[]> { new int[0] };
		public Rendering.IndexFormat indexFormat;
		public Bounds bounds;
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
		public Vector3[] normals { get => (Vector3[])norms.Clone(); set => norms = (Vector3[])value.Clone(); }
		public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])value.Clone(); }
		public int vertexCount => verts.Length;
		public int subMeshCount => subs.Count;
		public int[] triangles { get => subs.SelectMany(s => s).ToArray(); set { Check(value); subs = new List<int[]> { (int[])value.Clone() }; RecalculateBounds(); } }
		public int[] GetTriangles(int submesh) => (int[])subs[submesh].Clone();
		public void SetTriangles(int[] tris, int submesh, bool calculateBounds = true)
		{
			Check(tris);
			while (subs.Count <= submesh) subs.Add(new int[0]);
			subs[submesh] = (int[])tris.Clone();
			if (calculateBounds) RecalculateBounds();
		}
		/// <summary>
		/// Bad indices throw here; Unity logs an error instead and keeps the old triangles.
		/// </summary>
		void Check(int[] t) { if (t.Length % 3 != 0 || t.Any(i => i < 0 || i >= verts.Length)) throw new ArgumentException("Mesh.SetTriangles: triangle indices are out of bounds or not a multiple of 3."); }
		public void Clear() { verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; subs = new List<int[]> { new int[0] }; }
		public void RecalculateBounds()
		{
			bounds = verts.Length == 0 ? default : new Bounds(verts[0], Vector3.zero);
			foreach (var v in verts) bounds.Encapsulate(v);
		}
		// Each vertex gets the normalised sum of the area-weighted normals of its triangles.
		public void RecalculateNormals()
		{
			var n = new Vector3[verts.Length];
			foreach (var s in subs)
				for (int i = 0; i + 2 < s.Length; i += 3)
				{
					var f = Vector3.Cross(verts[s[i + 1]] - verts[s[i]], verts[s[i + 2]] - verts[s[i]]);
					n[s[i]] += f; n[s[i + 1]] += f; n[s[i + 2]] += f;
				}
			norms = n.Select(v => v.normalized).ToArray();
		}
		internal Mesh Clone() { var m = (Mesh)MemberwiseClone(); m.subs = subs.ToList(); return m; }
	}

	// Reading mesh (like Renderer.material) makes this object its own copy first.
	public class MeshFilter : Component
	{
		Mesh shared; bool own;
		public Mesh sharedMesh { get => shared; set { shared = value; own = false; } }
		public Mesh mesh
		{
			get { if (!own) { shared = shared == null ? new Mesh() : Named(shared.Clone(), shared.name + " Instance"); own = true; } return shared; }
			set { shared = value; own = true; }
		}
		static Mesh Named(Mesh m, string n) { m.name = n; return m; }
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0]; bool own;
		public bool enabled = true;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => sharedMaterials = new[] { value }; }
		public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])value.Clone(); own = false; } }
		public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
		public Material[] materials
		{
			get { if (!own) { shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); own = true; } return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); own = true; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Component { public bool enabled = true, isTrigger; }

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; }
	/// <summary>
	/// main is a plain field that stays null until something sets it, while Unity returns the first
	/// enabled camera tagged MainCamera.
	/// </summary>
	public class Camera : Behaviour { public static Camera main; public float fieldOfView = 60f; }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; public int sortingOrder; public bool overrideSorting; }
	public class AudioClip : Object { }
	// Plays nothing; keeps the last clip asked for.
	public class AudioSource : Behaviour { public AudioClip lastPlayed; public void PlayOneShot(AudioClip clip) => lastPlayed = clip; }
	public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }
	public class CanvasRenderer : Component { }

	// Keeps the parameters set on it; nothing animates.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public float speed = 1f;
		/// <summary>
		/// A trigger stays set here since nothing consumes it; in Unity a transition that uses it
		/// resets it.
		/// </summary>
		public void SetTrigger(string n) => values[n] = true;
		public void SetBool(string n, bool v) => values[n] = v;
		public void SetFloat(string n, float v) => values[n] = v;
		public bool GetBool(string n) => values.TryGetValue(n, out var v) && v is bool b && b;
		public float GetFloat(string n) => values.TryGetValue(n, out var v) && v is float f ? f : 0f;
	}

	// ---- attributes ------------------------------------------------------------------------------

	public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	// AddComponent adds the required components first.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	// ---- immediate-mode GUI (drawn by nobody here) -----------------------------------------------

	public sealed class GUILayoutOption { internal readonly string kind; internal readonly float value; internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; } }
	public static class GUILayout
	{
		// No button is pressed unless the start program names its label here.
		public static readonly HashSet<string> Pressed = new HashSet<string>();
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static bool Button(string text, params GUILayoutOption[] options) => Pressed.Remove(text);
		public static GUILayoutOption Width(float w) => new GUILayoutOption("Width", w);
		public static GUILayoutOption Height(float h) => new GUILayoutOption("Height", h);
	}
}
