// Stand-in for Unity's player loop: the host builds scenes, runs frames and feeds input through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		// Builds the scene of that name into the emptied world; false when there is no such scene.
		public static Func<string, bool> SceneBuilder;
		// Where Debug.Log lines go.
		public static Action<string> Log = Console.WriteLine;

		// The scene's objects and their components (not the Transforms), in creation order.
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<GameObject> assets = new List<GameObject>();

		static bool loading;
		static readonly List<Component> deferred = new List<Component>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static string pendingScene;
		internal static string sceneName = "";
		internal static int sceneHandle;
		static int lastSceneHandle;

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		static double fixedTimeLeft;

		static readonly List<KeyValuePair<GameObject, string>> touchMessages = new List<KeyValuePair<GameObject, string>>();
		static GameObject touched;

		sealed class InvokeTimer
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
		}

		// ---- Host API ----

		public static void Reset()
		{
			pendingScene = null;
			touchMessages.Clear();
			touched = null;
			pendingDestroy.Clear();
			loading = false;
			foreach (Component c in deferred) c.m_Deferred = false;
			deferred.Clear();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null) DestroyNow(go);
			}
			foreach (GameObject go in objects) MarkDestroyed(go);
			foreach (GameObject go in assets) MarkDestroyed(go);
			objects.Clear();
			components.Clear();
			assets.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			fixedTimeLeft = 0;
			sceneName = "";
			sceneHandle = 0;
			Time.Reset();
			Application.Reset();
			Resources.Reset();
			StandInState.Reset();
		}

		public static void LoadFirstScene(string name)
		{
			pendingScene = null;
			LoadNow(name);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Run(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));
		}

		public static GameObject MakeAsset(GameObject prefab)
		{
			if (prefab == null) return prefab;
			if ((object)prefab.transform.m_Parent != null) {
				prefab.transform.m_Parent.m_Children.Remove(prefab.transform);
				prefab.transform.m_Parent = null;
			}
			var tree = new List<GameObject>();
			Collect(prefab, tree);
			foreach (GameObject go in tree) {
				go.m_IsAsset = true;
				foreach (Component c in go.m_Components) {
					c.m_Deferred = false;
					deferred.Remove(c);
				}
			}
			objects.RemoveAll(go => go.m_IsAsset);
			components.RemoveAll(c => c.m_GameObject.m_IsAsset);
			coroutines.RemoveAll(co => co.m_Owner.m_GameObject.m_IsAsset);
			assets.Add(prefab);
			return prefab;
		}

		/// <summary>
		/// TouchDown sends OnMouseDown to whichever object the host names, whatever lies under
		/// Input.mousePosition. The message is delivered at the start of the next Frame. Unity
		/// instead picks the receiver by casting a ray from the camera against colliders.
		/// </summary>
		public static void TouchDown(GameObject target)
		{
			touched = target;
			Input.SetMouseButton(true);
			touchMessages.Add(new KeyValuePair<GameObject, string>(target, "OnMouseDown"));
		}

		/// <summary>
		/// OnMouseUpAsButton goes to the pressed object on every release here, while Unity sends it
		/// only when the pointer is released over the same collider it was pressed on. A TouchUp
		/// with no TouchDown before it queues a null target, and Frame skips that message.
		/// </summary>
		public static void TouchUp()
		{
			GameObject target = touched;
			touched = null;
			Input.SetMouseButton(false);
			touchMessages.Add(new KeyValuePair<GameObject, string>(target, "OnMouseUp"));
			touchMessages.Add(new KeyValuePair<GameObject, string>(target, "OnMouseUpAsButton"));
		}

		public static void MoveTouch(Vector3 position)
		{
			Input.mousePosition = position;
		}

		// The scene's root objects (DontDestroyOnLoad ones too), in creation order.
		public static GameObject[] RootObjects()
		{
			var roots = new List<GameObject>();
			foreach (GameObject go in objects) {
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null) roots.Add(go);
			}
			return roots.ToArray();
		}

		public static void SetKey(string name, bool down)
		{
			Input.SetKeyState(name, down);
		}

		// ---- The frame ----

		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();

			if (touchMessages.Count > 0) {
				var messages = touchMessages.ToArray();
				touchMessages.Clear();
				foreach (var m in messages) {
					if (m.Key != null) m.Key.SendMessage(m.Value, SendMessageOptions.DontRequireReceiver);
				}
			}

			foreach (Component c in components.ToArray()) {
				if (!Live(c) || c.m_Started) continue;
				c.m_Started = true;
				object r = Call(c, Messages.Of(c).Start);
				StartReturned(c, r);
			}

			if (Time.fixedDeltaTime > 0f) {
				fixedTimeLeft += Time.m_DeltaTime;
				while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6) {
					fixedTimeLeft -= Time.fixedDeltaTime;
					Time.m_InFixedUpdate = true;
					try {
						Phase(m => m.FixedUpdate);
						Physics.Simulate();
					} finally {
						Time.m_InFixedUpdate = false;
					}
				}
			}

			Phase(m => m.Update);
			RunInvokes();
			RunCoroutines();
			foreach (Component c in components.ToArray()) {
				if (c is Animator && c.m_Started && Live(c)) ((Animator)c).Animate(Time.deltaTime);
			}
			Phase(m => m.LateUpdate);
			// OnGUI is called once per frame, after LateUpdate. Unity calls it at least twice a
			// frame (for layout and repaint) and again for each input event.
			Phase(m => m.OnGUI);

			FlushDestroys();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadNow(name);
			}
		}

		static void Phase(Func<Messages, MethodInfo> which)
		{
			foreach (Component c in components.ToArray()) {
				if (!c.m_Started || !Live(c)) continue;
				MethodInfo m = which(Messages.Of(c));
				if (m != null) Call(c, m);
			}
		}

		// Awoken, enabled and active in the scene (OnEnable has run and OnDisable not since).
		static bool Live(Component c)
		{
			return !c.m_Destroyed && c.m_OnEnableCalled;
		}

		static void StartReturned(Component c, object r)
		{
			IEnumerator routine = r as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (routine != null && mb != null) StartCoroutine(mb, routine, null);
		}

		// ---- Scenes ----

		internal static void RequestLoad(string name)
		{
			pendingScene = name;
		}

		static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			}
			pendingDestroy.RemoveAll(o => o.m_Destroyed);
			sceneName = name;
			sceneHandle = ++lastSceneHandle;
			Write("Scene: " + name);
			bool found;
			loading = true;
			try {
				found = SceneBuilder != null && SceneBuilder(name);
			} finally {
				loading = false;
			}
			if (!found) Write("Scene not found: " + name);
			var woken = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in woken) c.m_Deferred = false;
			Wake(woken);
			FlushDestroys();
		}

		// ---- Lifecycle ----

		internal static void ComponentsCreated(List<Component> created)
		{
			var woken = new List<Component>();
			foreach (Component c in created) {
				if (c is Transform || c.m_GameObject.m_IsAsset) continue;
				components.Add(c);
				if (loading) {
					c.m_Deferred = true;
					deferred.Add(c);
				} else {
					woken.Add(c);
				}
			}
			if (woken.Count > 0) Wake(woken);
		}

		// Awake for every component not yet awake, then OnEnable, on objects active in the scene.
		static void Wake(IList<Component> list)
		{
			foreach (Component c in list) {
				if (c.m_Destroyed || c.m_Awoken || c.m_Deferred || c.m_GameObject.m_IsAsset || !c.m_GameObject.activeInHierarchy) continue;
				c.m_Awoken = true;
				Call(c, Messages.Of(c).Awake);
			}
			foreach (Component c in list) Enable(c);
		}

		static void Enable(Component c)
		{
			if (c.m_Destroyed || !c.m_Awoken || c.m_OnEnableCalled || c.m_Deferred || !c.IsEnabled || !c.m_GameObject.activeInHierarchy) return;
			c.m_OnEnableCalled = true;
			Call(c, Messages.Of(c).OnEnable);
		}

		static void Disable(Component c)
		{
			if (!c.m_OnEnableCalled) return;
			c.m_OnEnableCalled = false;
			Call(c, Messages.Of(c).OnDisable);
		}

		internal static void Activated(GameObject go)
		{
			var list = new List<Component>();
			CollectActive(go, list);
			Wake(list);
		}

		static void CollectActive(GameObject go, List<Component> list)
		{
			if (!go.m_ActiveSelf) return;
			foreach (Component c in go.m_Components) {
				if (!(c is Transform)) list.Add(c);
			}
			foreach (Transform child in go.transform.m_Children) CollectActive(child.m_GameObject, list);
		}

		internal static void Deactivated(GameObject go)
		{
			var tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree) {
				foreach (Component c in g.m_Components.ToArray()) Disable(c);
			}
			foreach (Coroutine co in coroutines) {
				if (!co.m_Done && !co.m_Owner.m_GameObject.activeInHierarchy) co.m_Done = true;
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Destroyed || b.m_GameObject.m_IsAsset) return;
			if (b.m_Enabled) Enable(b);
			else Disable(b);
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_Children) Collect(child.m_GameObject, tree);
		}

		// ---- Destroy ----

		internal static void QueueDestroy(Object obj)
		{
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0) {
				var list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null) {
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree) {
					foreach (Component c in g.m_Components.ToArray()) Disable(c);
				}
				foreach (GameObject g in tree) {
					foreach (Component c in g.m_Components.ToArray()) {
						if (c.m_Awoken && !c.m_Destroyed) {
							c.m_Awoken = false;
							Call(c, Messages.Of(c).OnDestroy);
						}
					}
				}
				Transform t = go.transform;
				if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
				MarkDestroyed(go);
				objects.RemoveAll(o => o.m_Destroyed);
				if (touched == go) touched = null;
			} else {
				Component c = (Component)obj;
				if (c is Transform) {
					Debug.LogError("Destroying the transform component is not permitted.");
					return;
				}
				Disable(c);
				if (c.m_Awoken) {
					c.m_Awoken = false;
					Call(c, Messages.Of(c).OnDestroy);
				}
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
			}
			components.RemoveAll(c => c.m_Destroyed);
			foreach (Coroutine co in coroutines) {
				if (co.m_Owner.m_Destroyed) co.m_Done = true;
			}
			invokes.RemoveAll(i => i.owner.m_Destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			var tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree) {
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!CanRun(owner)) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			if (!CanRun(owner)) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			MethodInfo m = Messages.Pick(owner.GetType(), methodName, value, hasValue, typeof(IEnumerator));
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = Invoke(m, owner, Arguments(m, value, hasValue)) as IEnumerator;
			if (routine == null) return null;
			return StartCoroutine(owner, routine, methodName);
		}

		static bool CanRun(MonoBehaviour owner)
		{
			return !owner.m_Destroyed && !owner.m_GameObject.m_IsAsset && owner.m_GameObject.activeInHierarchy;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.m_Done || co.m_Owner != owner) continue;
				if (methodName != null && co.m_MethodName != methodName) continue;
				if (routine != null && co.m_Routine != routine) continue;
				Stop(co);
			}
		}

		internal static void Stop(Coroutine co)
		{
			co.m_Done = true;
			if (co.m_Wait == Coroutine.Wait.Routine && co.m_WaitFor != null && co.m_WaitFor.m_Nested) Stop(co.m_WaitFor);
		}

		// The coroutines due after Update: those waiting for a frame, seconds or another coroutine.
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.m_Done) continue;
				if (!CanRun(co.m_Owner)) {
					co.m_Done = true;
					continue;
				}
				if (Due(co)) Step(co);
			}
			coroutines.RemoveAll(co => co.m_Done);
		}

		static bool Due(Coroutine co)
		{
			switch (co.m_Wait) {
			case Coroutine.Wait.Seconds:
				return Time.frameCount >= co.m_ResumeFrame && Time.m_Time >= co.m_ResumeTime - 1e-5;
			case Coroutine.Wait.Routine:
				return co.m_WaitFor.m_Done;
			default:
				return Time.frameCount >= co.m_ResumeFrame;
			}
		}

		static void Step(Coroutine co)
		{
			bool more;
			try {
				more = co.m_Routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (co.m_Done) return;
			if (!more) {
				co.m_Done = true;
				// Whoever waits for it goes on at once.
				foreach (Coroutine w in coroutines.ToArray()) {
					if (!w.m_Done && w.m_Wait == Coroutine.Wait.Routine && w.m_WaitFor == co && CanRun(w.m_Owner)) Step(w);
				}
				return;
			}
			object y = co.m_Routine.Current;
			co.m_WaitFor = null;
			co.m_ResumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds) {
				co.m_Wait = Coroutine.Wait.Seconds;
				co.m_ResumeTime = Time.m_Time + ((WaitForSeconds)y).m_Seconds;
			} else if (y is Coroutine) {
				co.m_Wait = Coroutine.Wait.Routine;
				co.m_WaitFor = (Coroutine)y;
			} else if (y is IEnumerator) {
				Coroutine child = StartCoroutine(co.m_Owner, (IEnumerator)y, null);
				co.m_Wait = child == null ? Coroutine.Wait.Frame : Coroutine.Wait.Routine;
				co.m_WaitFor = child;
				if (child != null) child.m_Nested = true;
			} else {
				co.m_Wait = Coroutine.Wait.Frame;
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
		{
			InvokeTimer t = new InvokeTimer();
			t.owner = owner;
			t.methodName = methodName;
			t.due = Time.m_Time + delay;
			invokes.Add(t);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => i.owner == owner && i.methodName == methodName);
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in invokes.ToArray()) {
				if (!invokes.Contains(t) || Time.m_Time < t.due - 1e-5) continue;
				invokes.Remove(t);
				if (t.owner.m_Destroyed) continue;
				MethodInfo m = Messages.Pick(t.owner.GetType(), t.methodName, null, false, null);
				if (m == null || m.GetParameters().Length != 0) {
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.methodName + " couldn't be called.");
					continue;
				}
				Invoke(m, t.owner, null);
			}
		}

		// ---- Calls by name ----

		internal static void Write(string line)
		{
			(Log ?? Console.WriteLine)(line);
		}

		static void Report(Exception e)
		{
			Write("Exception: " + e);
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
				return null;
			}
		}

		static object Call(Component c, MethodInfo m)
		{
			return m == null ? null : Invoke(m, c, null);
		}

		// A message: true when the component has a method of that name.
		internal static bool CallMessage(Component c, string methodName, object value, bool hasValue)
		{
			MethodInfo m = Messages.Pick(c.GetType(), methodName, value, hasValue, null);
			if (m == null) return false;
			object r = Invoke(m, c, Arguments(m, value, hasValue));
			StartReturned(c, r);
			return true;
		}

		static object[] Arguments(MethodInfo m, object value, bool hasValue)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			Type t = ps[0].ParameterType;
			if (!hasValue || value == null) return new object[] { t.IsValueType ? Activator.CreateInstance(t) : null };
			if (!t.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) {
				value = Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
			}
			return new object[] { value };
		}

		// The lifecycle methods of a component type, found by name on the class and its bases, private ones too.
		sealed class Messages
		{
			static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
			static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> byName = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

			public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;

			public static Messages Of(Component c)
			{
				Type t = c.GetType();
				Messages m;
				if (!byType.TryGetValue(t, out m)) {
					m = new Messages();
					m.Awake = NoArgs(t, "Awake");
					m.OnEnable = NoArgs(t, "OnEnable");
					m.Start = NoArgs(t, "Start");
					m.FixedUpdate = NoArgs(t, "FixedUpdate");
					m.Update = NoArgs(t, "Update");
					m.LateUpdate = NoArgs(t, "LateUpdate");
					m.OnGUI = NoArgs(t, "OnGUI");
					m.OnDisable = NoArgs(t, "OnDisable");
					m.OnDestroy = NoArgs(t, "OnDestroy");
					byType[t] = m;
				}
				return m;
			}

			static MethodInfo NoArgs(Type t, string name)
			{
				foreach (MethodInfo m in Named(t, name)) {
					if (m.GetParameters().Length == 0) return m;
				}
				return null;
			}

			// Methods of that name with no or one parameter, the most derived class first.
			public static MethodInfo[] Named(Type t, string name)
			{
				var key = new KeyValuePair<Type, string>(t, name);
				MethodInfo[] found;
				if (!byName.TryGetValue(key, out found)) {
					var list = new List<MethodInfo>();
					for (Type k = t; k != null && !Cloner.IsEngineBase(k); k = k.BaseType) {
						foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
							if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) list.Add(m);
						}
					}
					found = list.ToArray();
					byName[key] = found;
				}
				return found;
			}

			// The method a call by name reaches: one taking the value if there is one, else one taking nothing.
			public static MethodInfo Pick(Type t, string name, object value, bool hasValue, Type returns)
			{
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in Named(t, name)) {
					if (returns != null && !returns.IsAssignableFrom(m.ReturnType)) continue;
					int n = m.GetParameters().Length;
					if (n == 0) {
						if (none == null) none = m;
					} else if (one == null || (value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) {
						one = m;
					}
				}
				if (hasValue) return one ?? none;
				return none ?? one;
			}
		}
	}
}
