// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle, coroutines,
// invokes and the frame driver that the host calls. Only what the game calls; Unity does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool destroyed;
		bool pendingDestroy;
		public string name { get; set; } = "";

		public static bool operator ==(Object a, Object b)
		{
			// As in Unity: a destroyed object equals null, but two objects are equal only if they are one.
			if (ReferenceEquals(a, null)) return ReferenceEquals(b, null) || b.destroyed;
			if (ReferenceEquals(b, null)) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the frame (or after t seconds).</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null || obj.pendingDestroy) return;
			if (t > 0f) { Engine.invokes.Add(new Engine.Invocation { due = Time.time + t, action = () => Destroy(obj) }); return; }
			obj.pendingDestroy = true;
			Engine.pendingDestroys.Add(obj);
		}
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj != null) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For a child object this stub marks its root to be kept, where Unity keeps only root
			// objects and warns for a child.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Cloner.Clone(original, parent, worldPositionStays);
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			var c = Instantiate(original, parent, false);
			var t = (c as GameObject)?.transform ?? (c as Component).transform;
			t.position = position; t.rotation = rotation;
			return c;
		}
	}

	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		internal bool destroying;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform in this stub, where Unity gives a new GameObject a
			// plain Transform.
			var t = new RectTransform();
			t.gameObject = this;
			components.Add(t);
			if (!Engine.buildingAsset) Engine.roots.Add(this); else isAsset = true;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.ActivationChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Engine.InitSerialized(c);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		/// <summary>Active objects only; "a/b/c" is a path from an object named a.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (var go in Engine.AllObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.transform.parent != null) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>Calls the method on every MonoBehaviour of the object, private ones included.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
			{
				// Unlike Unity, this stub also sends the message to scripts on inactive objects.
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				var m = Engine.FindMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				var ps = m.GetParameters();
				m.Invoke(c, ps.Length == 0 ? null : new[] { value });
			}
		}
		/// <summary>
		/// options is dropped, so nothing is logged when no script has the method, unlike Unity's
		/// default RequireReceiver, which logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value); }

		internal override void DestroyNow()
		{
			if (destroyed || destroying) return;
			destroying = true;
			if (activeInHierarchy) Engine.ActivationChanged(this, false);
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DestroyNow();
			foreach (var c in components.ToArray()) c.DestroyNow();
			destroyed = true;
			transform.SetParentRaw(null);
			Engine.roots.Remove(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is MonoBehaviour mb)
			{
				if (mb.live && mb.enabled && gameObject.activeInHierarchy) Engine.Call(mb, "OnDisable");
				if (mb.awoken) Engine.Call(mb, "OnDestroy");
				mb.coroutines.Clear();
			}
			// Here, destroying a Transform destroys its whole object, where Unity refuses with an
			// error and leaves the object as it is.
			if (this is Transform && !gameObject.destroying) { gameObject.DestroyNow(); return; }
			destroyed = true;
			if (!(this is Transform)) gameObject.components.Remove(this);
		}
	}

	public partial class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
				{
					mb.live = value;
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
					if (value && !mb.started && !Engine.pendingStarts.Contains(mb)) Engine.pendingStarts.Add(mb);
				}
			}
		}
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// This stub starts the routine even on an inactive object, where Unity logs an error
			// and does not start it.
			var co = new Coroutine(routine, this);
			coroutines.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, null).Invoke(this, null));
		}
		public void StopCoroutine(Coroutine co) { if (co != null) { co.done = true; coroutines.Remove(co); } }
		public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines.Where(c => c.Has(routine)).ToArray()) StopCoroutine(co); }
		public void StopAllCoroutines() { foreach (var co in coroutines.ToArray()) StopCoroutine(co); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal bool done;
		object waitOn;
		float waitUntil;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner) { stack.Push(routine); this.owner = owner; }
		internal bool Has(IEnumerator r) { return stack.Contains(r); }

		bool Waiting()
		{
			if (waitOn is WaitForSeconds) return Time.time < waitUntil - 1e-5f;
			if (waitOn is WWW w) return !w.isDone;
			if (waitOn is Coroutine c) return !c.done;
			if (waitOn is AsyncOperation a) return !a.isDone;
			return false;
		}

		/// <summary>Runs the routine until its next yield; false once it has ended.</summary>
		internal void Step()
		{
			if (done || Waiting()) return;
			waitOn = null;
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator inner) { stack.Push(inner); continue; }
				waitOn = y;
				if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
				return;
			}
			done = true;
			owner.coroutines.Remove(this);
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	/// <summary>
	/// The frame driver (not Unity API): the host calls Tick to run one frame. It advances Time,
	/// then runs Start, FixedUpdate, Update, coroutines, invokes, tweens and end-of-frame destroys.
	/// </summary>
	public static partial class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool buildingAsset;
		/// <summary>Runs after Update each frame (tweens hook in here).</summary>
		public static event Action LateTick;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public Action action;
			public float due, repeat = -1f;
		}

		/// <summary>Every live object, parents before children (host view of the scene).</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (var r in roots.ToArray())
				foreach (var go in Walk(r.transform)) yield return go;
		}
		static IEnumerable<GameObject> Walk(Transform t)
		{
			if (t.gameObject.destroyed) yield break;
			yield return t.gameObject;
			foreach (var ch in t.children.ToArray())
				foreach (var go in Walk(ch)) yield return go;
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				var m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && arg != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
					?? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && arg == null && !x.GetParameters()[0].ParameterType.IsValueType)
					?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
				if (m != null) return m;
			}
			return null;
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static void Call(MonoBehaviour mb, string method)
		{
			if (!messages.TryGetValue((mb.GetType(), method), out var m))
				messages[(mb.GetType(), method)] = m = FindMethod(mb.GetType(), method, null);
			if (m == null || m.GetParameters().Length != 0) return;
			Safe(() =>
			{
				var r = m.Invoke(mb, null);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			});
		}

		/// <summary>Exceptions thrown by game code are printed and kept, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static void Safe(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Exceptions.Add(e);
				Debug.LogError(e);
			}
		}

		/// <summary>As Unity's serializer does, public (and [SerializeField]) string, array and
		/// List fields of a script start empty rather than null.</summary>
		internal static void InitSerialized(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null || f.IsInitOnly) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray && f.FieldType.GetElementType() != null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) { mb.live = true; Call(mb, "OnEnable"); }
			if (!mb.started && !pendingStarts.Contains(mb)) pendingStarts.Add(mb);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			var list = Walk(go.transform).Where(g => g == go || g.active).ToList();
			if (nowActive)
			{
				var mbs = list.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
				foreach (var mb in mbs) if (!mb.awoken && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
				foreach (var mb in mbs) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
			}
			else
			{
				foreach (var g in list)
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
					{
						mb.StopAllCoroutines();
						if (mb.live && mb.enabled) Call(mb, "OnDisable");
						mb.live = false;
					}
			}
		}

		/// <summary>One frame of dt seconds (the game runs at 30 per second).</summary>
		public static void Tick(float dt = 1f / 30f)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			RunStarts();
			// FixedUpdate runs exactly once a frame here, with that frame's deltaTime, not on
			// Unity's fixed timestep, which can run it zero or several times in one frame.
			foreach (var mb in Live()) if (mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
			foreach (var mb in Live()) if (mb.isActiveAndEnabled) Call(mb, "Update");
			RunStarts();
			foreach (var mb in Live())
				foreach (var co in mb.coroutines.ToArray()) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Safe(co.Step);
			foreach (var inv in invokes.ToArray())
			{
				if (inv.due > Time.time + 1e-5f || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
				if (inv.action != null) Safe(inv.action);
				else if (inv.owner == null) invokes.Remove(inv);
				else Safe(() => FindMethod(inv.owner.GetType(), inv.method, null)?.Invoke(inv.owner, null));
			}
			LateTick?.Invoke();
			foreach (var mb in Live()) if (mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			EndOfFrame();
		}

		/// <summary>Frames for that many seconds.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds * 30f - 1e-3f);
			for (int i = 0; i < n; i++) Tick();
		}

		static void RunStarts()
		{
			while (pendingStarts.Count > 0)
			{
				var batch = pendingStarts.ToArray();
				pendingStarts.Clear();
				foreach (var mb in batch)
				{
					if (mb.started || mb.destroyed) continue;
					if (!mb.isActiveAndEnabled) { continue; }
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		static List<MonoBehaviour> Live()
		{
			return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.started).ToList();
		}

		internal static void EndOfFrame()
		{
			while (pendingDestroys.Count > 0)
			{
				var batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (var o in batch) o.DestroyNow();
			}
			if (Application.pendingScene != null)
			{
				string scene = Application.pendingScene;
				Application.pendingScene = null;
				foreach (var r in roots.ToArray()) if (!r.keepOnLoad) r.DestroyNow();
				Application.loadingOp.isDone = true;
				Application.sceneLoader?.Invoke(scene);
			}
		}

		/// <summary>Destroys every object and resets time, invokes, tweens and PlayerPrefs (tests).</summary>
		public static void Reset()
		{
			// OnDestroy may make objects (a singleton asked for again): they go too.
			for (int i = 0; i < 10 && roots.Count > 0; i++) foreach (var r in roots.ToArray()) r.DestroyNow();
			roots.Clear(); pendingDestroys.Clear(); pendingStarts.Clear(); invokes.Clear(); Exceptions.Clear();
			Application.pendingScene = null;
			Time.time = 0f; Time.frameCount = 0; Time.timeScale = 1f;
			ResetHooks?.Invoke();
			PlayerPrefs.Reload();
		}
		/// <summary>Other parts of the stand-in clear their state here on Reset.</summary>
		public static event Action ResetHooks;

		/// <summary>A pointer click: reaches the click handlers of the object, or of the first parent
		/// that has one, and its Button's onClick; an object with a collider gets the mouse messages.</summary>
		public static bool Click(GameObject go)
		{
			bool mouse = MouseClick(go);
			for (var t = go.transform; t != null; t = t.parent)
			{
				var g = t.gameObject;
				if (!g.activeInHierarchy) return mouse;
				var handlers = g.components.OfType<EventSystems.IPointerClickHandler>().Where(h => ((Behaviour)(object)h).isActiveAndEnabled).ToList();
				var button = g.GetComponent<UI.Button>();
				if (handlers.Count == 0 && (button == null || !button.isActiveAndEnabled)) continue;
				var data = new EventSystems.PointerEventData { pointerPress = g, pointerEnter = go };
				foreach (var h in handlers) Safe(() => h.OnPointerClick(data));
				if (button != null && button.isActiveAndEnabled && button.interactable) Safe(button.onClick.Invoke);
				return true;
			}
			return mouse;
		}

		/// <summary>Typing into an InputField: sets the text and ends the edit. An inactive, disabled
		/// or non-interactable field takes no typing, as in Unity; false then.</summary>
		public static bool TypeText(GameObject go, string text)
		{
			var field = go.GetComponent<UI.InputField>();
			if (!field.isActiveAndEnabled || !field.interactable) return false;
			field.text = text;
			field.onEndEdit.Invoke(field.text);
			return true;
		}

		/// <summary>Moving a slider to a value.</summary>
		public static void Slide(GameObject go, float value) { go.GetComponent<UI.Slider>().value = value; }
	}

	/// <summary>Deep copy of an object, its children and components, with references inside the
	/// copy pointing at the copy (as Unity's Instantiate).</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Only objects and components are copied; any other Object, such as a ScriptableObject
			// or a material, comes back as the original itself, where Unity returns a new copy.
			if (src == null) return original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Engine.buildingAsset = true;
			var copy = CopyTree(src.transform, map);
			Engine.buildingAsset = false;
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			foreach (var go in Walk(copy)) go.isAsset = false;
			Engine.roots.Add(copy);
			if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
			if (copy.activeInHierarchy) Engine.ActivationChanged(copy, true);
			return original is GameObject ? copy : (Object)map[original];
		}

		static IEnumerable<GameObject> Walk(GameObject g) { yield return g; foreach (Transform ch in g.transform.children) foreach (var x in Walk(ch.gameObject)) yield return x; }

		static GameObject CopyTree(Transform s, Dictionary<object, object> map)
		{
			var g = new GameObject(s.gameObject.name) { active = s.gameObject.active };
			map[s.gameObject] = g;
			map[s] = g.transform;
			var t = (RectTransform)g.transform;
			t.localPosition = s.localPosition; t.localScale = s.localScale; t.localRotation = s.localRotation;
			t.sizeDelta = ((RectTransform)s).sizeDelta; t.anchoredPosition = ((RectTransform)s).anchoredPosition;
			foreach (var c in s.gameObject.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = g;
				g.components.Add(nc);
				map[c] = nc;
			}
			foreach (var ch in s.children) CopyTree(ch, map).transform.SetParentRaw(t);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// A game script's copy gets only the fields Unity serializes; the others keep the values
			// its constructor gave them (a Dictionary or ArrayList starts anew, not shared).
			bool script = from.GetType().Assembly != typeof(Object).Assembly;
			for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) && f.Name != "_enabled") continue;
					// Readonly fields of a script pass this test and are copied too, where Unity's
					// serializer skips them, so a Unity copy keeps its constructor's value.
					if (script && t.Assembly != typeof(Object).Assembly && !(((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && Serialized(f.FieldType)))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || typeof(IEnumerable).IsAssignableFrom(t)) return false;
			return t.IsValueType || t.IsSerializable;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Delegate) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			// The copy gets a new, empty UnityEvent, so listeners set up in the editor are lost,
			// where Unity copies those persistent listeners to the clone.
			if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
			if (v is Array arr)
			{
				var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(CopyValue(e, map));
				return nl;
			}
			// Any other class value ends up shared by the original and the copy, where Unity gives
			// the copy its own instance of a [Serializable] class field.
			return v;
		}
	}
}
