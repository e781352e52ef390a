// Stand-in for Unity's engine: the host side. It runs frames as Unity's player loop does,
// loads the scenes that the host registers by name, takes the host's input, and tells the host
// what was drawn, played and logged. Used by the example (the start) and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public float time;
		}

		const int awakeCall = 0, startCall = 1, fixedUpdateCall = 2, updateCall = 3, onGUICall = 4;
		static readonly string[] callNames = { "Awake", "Start", "FixedUpdate", "Update", "OnGUI" };
		static readonly Dictionary<Type, MethodInfo[]> callsOfType = new Dictionary<Type, MethodInfo[]>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static string pendingScene;
		static bool building;

		public static string padName = "Xbox Controller";
		public static string sceneName { get; private set; }
		public static bool quitRequested { get; private set; }

		public static event Action<string> SceneLoaded;
		public static event Action<AudioSource, string, AudioClip> Audio;
		public static event Action<string> Log;

		// ---- scenes and frames

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		public static void LoadScene(string name)
		{
			RequestScene(name);
			LoadPendingScene();
		}

		// a prefab: a hierarchy outside the scene, that only Instantiate brings to life
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void RunFrame()
		{
			Input.BeginFrame();
			RunStarts();
			RunCalls(fixedUpdateCall);
			RunCalls(updateCall);
			GUI.BeginFrame();
			RunCalls(onGUICall);
			RunInvocations();
			foreach (AudioSource source in SceneComponents<AudioSource>())
			{
				source.Advance(Time.deltaTime);
			}
			Time.fixedTime += Time.deltaTime;
			DestroyPending();
			if (pendingScene != null)
			{
				LoadPendingScene();
			}
			Time.frameCount++;
		}

		// a new run of the program: nothing is kept but the files it saved
		public static void Reset()
		{
			SceneLoaded = null;
			Audio = null;
			Log = null;
			foreach (GameObject go in objects.ToArray())
			{
				MarkDestroyed(go);
			}
			objects.Clear();
			scenes.Clear();
			toDestroy.Clear();
			invocations.Clear();
			pendingScene = null;
			sceneName = null;
			quitRequested = false;
			Input.Clear();
			padName = "Xbox Controller";
			Input.touchSupported = false;
			Input.mousePresent = true;
			GUI.BeginFrame();
			PlayerPrefs.Forget();
			Cursor.visible = true;
			Screen.width = 1280;
			Screen.height = 720;
			Time.frameCount = 0;
			Time.fixedTime = 0f;
			Random.InitState(0);
		}

		// objects of the scene in creation order, with those kept from earlier scenes
		public static List<GameObject> SceneObjects()
		{
			return objects.FindAll(go => go.inScene);
		}

		// ---- input from the host

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
			{
				Input.keysHeld.Add(key);
			}
			else
			{
				Input.keysHeld.Remove(key);
			}
		}

		public static void TypeText(string text)
		{
			Input.typed += text;
		}

		// screen pixels, from the bottom left as Input.mousePosition is
		public static void SetMouse(float x, float y, bool held)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.mouseHeld[0] = held;
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.touchesHeld.Clear();
			Input.touchesHeld.AddRange(touches);
		}

		public static void SetTouchDevice(bool touch)
		{
			Input.touchSupported = touch;
			Input.mousePresent = !touch;
		}

		public static void ConnectPads(int count)
		{
			Input.padsConnected = Math.Min(count, Input.maxPads);
		}

		public static void SetPadButton(int pad, int button, bool held)
		{
			Input.padButtonsHeld[pad, button] = held;
		}

		public static void SetPadAxis(int pad, int axis, float value)
		{
			Input.padAxes[pad, axis] = value;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (Component c in ActiveComponents())
			{
				MethodInfo method = c.GetType().GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
				method?.Invoke(c, new object[] { paused });
			}
		}

		// ---- what the frame drew

		public static IReadOnlyList<GUIControl> guiControls
		{
			get { return GUI.drawn; }
		}

		public static string focusedControl
		{
			get { return GUI.focusedControl; }
		}

		// a click or tap that ended (or began) this frame, in GUI coordinates (from the top left)
		internal static bool ClickAt(out Vector2 point, bool began = false)
		{
			point = Vector2.zero;
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == (began ? TouchPhase.Began : TouchPhase.Ended))
				{
					point = new Vector2(touch.position.x, Screen.height - touch.position.y);
					return true;
				}
			}
			if (Input.mousePresent && (began ? Input.MousePressed(0) : Input.MouseReleased(0)))
			{
				point = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				return true;
			}
			return false;
		}

		internal static void ReportAudio(AudioSource source, string what, AudioClip clip)
		{
			Audio?.Invoke(source, what, clip);
		}

		internal static void ReportQuit()
		{
			quitRequested = true;
		}

		internal static void ReportLog(string message)
		{
			Log?.Invoke(message);
		}

		// ---- objects

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
			pendingScene = name;
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.dontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			sceneName = name;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.inScene && go.activeInHierarchy)
				{
					foreach (Component c in go.components.ToArray())
					{
						Awake(c);
					}
				}
			}
			SceneLoaded?.Invoke(name);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!building && c.go.inScene && c.go.activeInHierarchy)
			{
				Awake(c);
			}
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				Awake(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				AwakeHierarchy(child.gameObject);
			}
		}

		static void Awake(Component c)
		{
			if (!c.awoken && !c.destroyed)
			{
				c.awoken = true;
				Call(c, awakeCall);
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component c in ActiveComponents())
				{
					if (!c.started && c.awoken && !c.destroyed && c.go.activeInHierarchy)
					{
						any = true;
						EnsureStarted(c);
					}
				}
			}
		}

		static void EnsureStarted(Component c)
		{
			if (!c.started)
			{
				c.started = true;
				Call(c, startCall);
			}
		}

		static void RunCalls(int which)
		{
			foreach (Component c in ActiveComponents())
			{
				if (Method(c.GetType(), which) != null && !c.destroyed && c.go.activeInHierarchy)
				{
					EnsureStarted(c);
					Call(c, which);
				}
			}
		}

		static List<Component> ActiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.inScene && go.activeInHierarchy)
				{
					list.AddRange(go.components);
				}
			}
			return list;
		}

		static IEnumerable<T> SceneComponents<T>() where T : Component
		{
			foreach (Component c in ActiveComponents())
			{
				if (c is T t)
				{
					yield return t;
				}
			}
		}

		static MethodInfo Method(Type type, int which)
		{
			if (!callsOfType.TryGetValue(type, out MethodInfo[] methods))
			{
				methods = new MethodInfo[callNames.Length];
				for (int i = 0; i < callNames.Length; i++)
				{
					for (Type t = type; t != null && methods[i] == null; t = t.BaseType)
					{
						methods[i] = t.GetMethod(callNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					}
				}
				callsOfType[type] = methods;
			}
			return methods[which];
		}

		static void Call(Component c, int which)
		{
			MethodInfo method = Method(c.GetType(), which);
			if (method != null)
			{
				try
				{
					method.Invoke(c, null);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in objects)
			{
				if (go.inScene && go.activeInHierarchy)
				{
					if (type.IsInstanceOfType(go))
					{
						return go;
					}
					foreach (Component c in go.components)
					{
						if (type.IsInstanceOfType(c) && !c.destroyed)
						{
							return c;
						}
					}
				}
			}
			return null;
		}

		// ---- Instantiate: a deep copy of the hierarchy; references inside it point to the copies

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CloneObjects(source, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component c)
				{
					CopyFields(c, (Component)pair.Value, copies);
				}
			}
			copy.transform.localPosition = source.transform.position;
			AwakeHierarchy(copy);
			return copies[original];
		}

		static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.active = source.active;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isStatic = source.isStatic;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && !c.destroyed)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					cc.go = copy;
					copy.components.Add(cc);
					copies[c] = cc;
				}
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneObjects(child.gameObject, copies);
				childCopy.transform.AttachTo(copy.transform);
				childCopy.name = child.gameObject.name;
			}
			return copy;
		}

		// Unity copies the serialized fields: all of the engine's own, the public ones of scripts
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
		{
			if (source is Transform t)
			{
				Transform tc = (Transform)copy;
				tc.localPosition = t.localPosition;
				tc.localScale = t.localScale;
				tc.localRotation = t.localRotation;
				return;
			}
			bool engineType = source.GetType().Assembly == typeof(Host).Assembly;
			for (Type type = source.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((engineType || field.IsPublic) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
					{
						field.SetValue(copy, Remap(field.GetValue(source), copies));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object o)
			{
				return copies.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array)
			{
				Array result = (Array)array.Clone();
				if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				{
					for (int i = 0; i < result.Length; i++)
					{
						result.SetValue(Remap(array.GetValue(i), copies), i);
					}
				}
				return result;
			}
			return value;
		}

		// ---- Destroy: at the end of the frame

		internal static void Destroy(Object obj)
		{
			if (obj && !toDestroy.Contains(obj))
			{
				toDestroy.Add(obj);
			}
		}

		static void DestroyPending()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				if (obj is GameObject go)
				{
					DestroyNow(go);
				}
				else if (obj is Component c && !(c is Transform))
				{
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
			toDestroy.Clear();
		}

		static void DestroyNow(GameObject go)
		{
			if (go.transform.parent != null)
			{
				go.transform.parent.children.Remove(go.transform);
			}
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				if (c is AudioSource source && source.isPlaying)
				{
					source.Stop();
				}
				c.destroyed = true;
			}
			invocations.RemoveAll(i => i.target.go == go);
			foreach (Transform child in go.transform.children.ToArray())
			{
				MarkDestroyed(child.gameObject);
			}
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour target, string methodName, float delay)
		{
			invocations.Add(new Invocation { target = target, methodName = methodName, time = Time.fixedTime + delay });
		}

		internal static bool IsInvoking(MonoBehaviour target, string methodName)
		{
			return invocations.Exists(i => i.target == target && i.methodName == methodName);
		}

		internal static void CancelInvoke(MonoBehaviour target, string methodName)
		{
			invocations.RemoveAll(i => i.target == target && i.methodName == methodName);
		}

		static void RunInvocations()
		{
			foreach (Invocation invocation in invocations.ToArray())
			{
				if (invocation.time <= Time.fixedTime && invocations.Remove(invocation) && invocation.target)
				{
					invocation.target.GetType().GetMethod(invocation.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(invocation.target, null);
				}
			}
		}
	}
}
