// Stand-in for the Unity engine: the player loop. It keeps every object, sends the lifecycle
// messages in Unity's order, runs Invoke and coroutines, loads the scenes that the start program
// registers, and feeds the input that the start program types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Pending
		{
			internal MonoBehaviour mOwner; internal string mMethod; internal float mDue; internal float mRate;
			internal Pending(MonoBehaviour pOwner, string pMethod, float pDue, float pRate) { mOwner = pOwner; mMethod = pMethod; mDue = pDue; mRate = pRate; }
		}

		/// <summary>
		/// Every frame advances by exactly this much time, while Unity's frame times follow the
		/// real clock.
		/// </summary>
		public const float FrameStep = 1f / 60f;
		public static TextWriter Out = Console.Out;
		/// Every exception a message raised, as Unity would log it; the player loop goes on.
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Quitting { get; internal set; }

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Behaviour> sBehaviours = new List<Behaviour>();
		internal static readonly List<Pending> sInvokes = new List<Pending>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<string, Action>> sScenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static bool sbBuilding;
		internal static int sActiveScene = -1;
		static int sPendingScene = -1;
		static AsyncOperation sPendingOp;
		static GameObject sMouseOver, sMouseDownOn;

		public static void Print(string pLine) { Out.WriteLine(pLine); }

		/// The active objects, parents before their children, roots in the order they were made.
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> lList = new List<GameObject>();
			foreach (GameObject g in sObjects.ToList())
				if (g.transform.parent == null && g.activeInHierarchy) Subtree(g, lList);
			return lList;
		}

		#region Scenes
		public static void Register(string pName, Action pBuild) { sScenes.Add(new KeyValuePair<string, Action>(pName, pBuild)); }
		public static int SceneIndex(string pName) { return sScenes.FindIndex(s => s.Key == pName); }
		public static string SceneName(int pIndex) { return pIndex >= 0 && pIndex < sScenes.Count ? sScenes[pIndex].Key : ""; }

		/// Drops every object, the scene list and the clocks: a fresh engine, as at program start.
		public static void Reset()
		{
			foreach (GameObject g in sObjects.ToList()) if (g.transform.parent == null) DestroyNow(g);
			sObjects.Clear(); sBehaviours.Clear(); sInvokes.Clear(); sCoroutines.Clear(); sDestroyQueue.Clear(); sScenes.Clear(); Errors.Clear();
			sActiveScene = sPendingScene = -1; sPendingOp = null; sMouseOver = sMouseDownOn = null; Quitting = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Random.InitState(1);
			Time.timeScale = 1;
		}

		internal static void RequestLoad(int pIndex, AsyncOperation pOp)
		{
			if (pIndex < 0 || pIndex >= sScenes.Count) { Debug.LogError("Scene couldn't be loaded: " + pIndex); return; }
			sPendingScene = pIndex; sPendingOp = pOp;
		}

		/// Builds the scene at once: every object that is not kept with DontDestroyOnLoad goes, the
		/// builder makes the new ones without messages, then the active ones wake as in a loaded scene.
		public static void Load(string pName)
		{
			int lIndex = SceneIndex(pName);
			if (lIndex < 0) throw new ArgumentException("No scene " + pName);
			LoadIndex(lIndex);
		}
		static void LoadIndex(int pIndex)
		{
			foreach (GameObject g in sObjects.ToList())
				if (!g.mbDestroyed && g.transform.parent == null && !g.mbPersistent) DestroyNow(g);
			sActiveScene = pIndex;
			int lFirst = sObjects.Count;
			sbBuilding = true;
			try { sScenes[pIndex].Value(); }
			finally { sbBuilding = false; }
			foreach (GameObject g in sObjects.Skip(lFirst).ToList())
				if (g.transform.parent == null && g.activeSelf) Wake(g);
		}
		#endregion

		#region Frame
		public static void Run(float pSeconds)
		{
			int lFrames = Mathf.Max(1, Mathf.RoundToInt(pSeconds / FrameStep));
			for (int i = 0; i < lFrames && !Quitting; i++) Step();
		}

		public static void Step()
		{
			Time.Advance(FrameStep);
			MouseMessages();
			RunStarts();
			// FixedUpdate is never sent here, unlike Unity, which calls it on its own fixed
			// timestep.
			ForEachActive(b => Call(b, "Update", null));
			ForEachActive(b => b.EngineUpdate());
			// Trigger messages come after Update here, while Unity sends them in its physics step,
			// before Update.
			Physics.Triggers();
			RunInvokes();
			RunCoroutines();
			ForEachActive(b => Call(b, "LateUpdate", null));
			Input.EndFrame();
			foreach (Object o in sDestroyQueue.ToList()) DestroyNow(o);
			sDestroyQueue.Clear();
			// Progress climbs by 0.3 each Step (0.3, 0.6, 0.9), and the next Step loads the scene,
			// while in Unity progress follows the real loading.
			if (sPendingOp != null && sPendingOp.progress < 0.9f) sPendingOp.progress += 0.3f;
			else if (sPendingScene >= 0)
			{
				int lIndex = sPendingScene;
				sPendingScene = -1;
				if (sPendingOp != null) { sPendingOp.progress = 1; sPendingOp.isDone = true; sPendingOp = null; }
				LoadIndex(lIndex);
				RunStarts();
			}
		}

		static void ForEachActive(Action<Behaviour> pAction)
		{
			foreach (Behaviour b in sBehaviours.ToList())
				if (!b.mbDestroyed && b.mbAwake && b.mbStarted && b.isActiveAndEnabled) pAction(b);
		}

		static void RunStarts()
		{
			foreach (Behaviour b in sBehaviours.ToList())
				if (!b.mbDestroyed && b.mbAwake && !b.mbStarted && b.isActiveAndEnabled)
				{
					b.mbStarted = true;
					Call(b, "Start", null);
				}
		}

		static void RunInvokes()
		{
			foreach (Pending p in sInvokes.ToList())
			{
				if (!sInvokes.Contains(p) || Time.time < p.mDue) continue;
				if (p.mRate >= 0) p.mDue += Mathf.Max(p.mRate, FrameStep); else sInvokes.Remove(p);
				Call(p.mOwner, p.mMethod, null);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in sCoroutines.ToList())
			{
				if (c.mbDone || !sCoroutines.Contains(c) || c.mFrame == Time.frameCount) continue;
				if (c.mWait is float lTime && Time.time < lTime) continue;
				if (c.mWait is Coroutine lInner && !lInner.mbDone) continue;
				Advance(c);
			}
			sCoroutines.RemoveAll(c => c.mbDone);
		}

		/// <summary>
		/// Only OnMouseEnter, OnMouseExit, OnMouseDown, OnMouseOver and OnMouseUp are sent here,
		/// while Unity also sends OnMouseDrag and OnMouseUpAsButton.
		/// </summary>
		static void MouseMessages()
		{
			Camera lCam = Camera.main;
			Collider lHit = null;
			if (lCam != null)
			{
				RaycastHit lInfo;
				if (Physics.Cast(lCam.ScreenPointToRay(Input.mousePosition), out lInfo, Mathf.Infinity, true)) lHit = lInfo.collider;
			}
			GameObject lOver = lHit != null ? lHit.gameObject : null;
			if (sMouseOver != lOver)
			{
				if (sMouseOver) sMouseOver.SendMessage("OnMouseExit");
				sMouseOver = lOver;
				if (lOver) lOver.SendMessage("OnMouseEnter");
			}
			if (Input.GetMouseButtonDown(0) && lOver) { sMouseDownOn = lOver; lOver.SendMessage("OnMouseDown"); }
			if (lOver) lOver.SendMessage("OnMouseOver");
			if (Input.GetMouseButtonUp(0) && sMouseDownOn) { GameObject g = sMouseDownOn; sMouseDownOn = null; g.SendMessage("OnMouseUp"); }
		}
		#endregion

		#region Lifecycle
		internal static void Added(Component pComp)
		{
			if (pComp is Behaviour b)
			{
				sBehaviours.Add(b);
				if (!sbBuilding && b.gameObject.activeInHierarchy) WakeBehaviour(b);
			}
		}

		static void WakeBehaviour(Behaviour b)
		{
			if (b.mbDestroyed) return;
			if (!b.mbAwake)
			{
				b.mbAwake = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
			if (b is AudioSource s && s.playOnAwake && b.enabled && b.gameObject.activeInHierarchy) s.Play();
		}

		internal static void Wake(GameObject pRoot)
		{
			if (sbBuilding) return;
			List<GameObject> lList = new List<GameObject>();
			Subtree(pRoot, lList);
			foreach (GameObject g in lList)
				foreach (Behaviour b in g.GetComponents<Behaviour>())
					if (g.activeInHierarchy) WakeBehaviour(b);
		}

		internal static void Deactivated(GameObject pRoot)
		{
			List<GameObject> lList = new List<GameObject>();
			Subtree(pRoot, lList);
			foreach (GameObject g in lList)
				foreach (Behaviour b in g.GetComponents<Behaviour>())
				{
					if (b.mbAwake && b.enabled) Call(b, "OnDisable", null);
					sCoroutines.RemoveAll(c => c.mOwner == b);
				}
		}

		/// The object and its descendants that were active under it (inactive branches are left out).
		static void Subtree(GameObject pRoot, List<GameObject> pList)
		{
			pList.Add(pRoot);
			foreach (Transform c in pRoot.transform.mChildren.ToList())
				if (c.gameObject.activeSelf) Subtree(c.gameObject, pList);
		}

		/// <summary>
		/// Destroyed components get no OnDisable or OnDestroy message here, unlike Unity.
		/// </summary>
		internal static void DestroyNow(Object pObj)
		{
			if (pObj == null) return;
			if (pObj is GameObject g)
			{
				if (g.transform.mParent != null) g.transform.mParent.mChildren.Remove(g.transform);
				g.transform.mParent = null;
				DestroyTree(g);
			}
			else if (pObj is Component c && !(c is Transform))
			{
				Forget(c);
				c.gameObject.mComponents.Remove(c);
			}
		}

		static void DestroyTree(GameObject g)
		{
			foreach (Transform c in g.transform.mChildren.ToList()) DestroyTree(c.gameObject);
			foreach (Component c in g.mComponents) Forget(c);
			g.mbDestroyed = true;
			sObjects.Remove(g);
			if (sMouseOver == g) sMouseOver = null;
		}

		static void Forget(Component c)
		{
			c.mbDestroyed = true;
			if (c is Behaviour b) sBehaviours.Remove(b);
			sInvokes.RemoveAll(p => p.mOwner == c);
			sCoroutines.RemoveAll(p => p.mOwner == c);
		}
		#endregion

		#region Messages
		internal static MethodInfo FindMethod(Type pType, string pName)
		{
			string lKey = pType.FullName + ":" + pName;
			MethodInfo lMethod;
			if (!sMethods.TryGetValue(lKey, out lMethod))
			{
				for (Type t = pType; t != null && t != typeof(MonoBehaviour) && lMethod == null; t = t.BaseType)
					lMethod = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == pName && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				sMethods[lKey] = lMethod;
			}
			return lMethod;
		}

		/// Sends a message by name, as Unity does, to a public or private method; an exception is
		/// printed and kept in Errors, and the loop goes on.
		internal static void Call(Behaviour pTarget, string pMethod, object pValue)
		{
			if (!(pTarget is MonoBehaviour) || pTarget.mbDestroyed) return;
			MethodInfo lMethod = FindMethod(pTarget.GetType(), pMethod);
			if (lMethod == null) return;
			try
			{
				lMethod.Invoke(pTarget, lMethod.GetParameters().Length == 0 ? null : new object[] { pValue });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Print("error: " + pTarget.GetType().Name + "." + pMethod + ": " + e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine, string pMethod)
		{
			Coroutine c = new Coroutine { mOwner = pOwner, mMethod = pMethod, mRoot = pRoutine };
			if (!pOwner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + pOwner.name + "' is inactive!");
				c.mbDone = true;
				return c;
			}
			c.mStack.Push(pRoutine);
			sCoroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.mFrame = Time.frameCount;
			c.mWait = null;
			while (c.mStack.Count > 0)
			{
				IEnumerator lTop = c.mStack.Peek();
				bool lNext;
				try { lNext = lTop.MoveNext(); }
				catch (Exception e)
				{
					Errors.Add(e);
					Print("error: coroutine of " + c.mOwner.GetType().Name + ": " + e);
					break;
				}
				if (!lNext) { c.mStack.Pop(); continue; }
				object lYield = lTop.Current;
				if (lYield is IEnumerator lNested) { c.mStack.Push(lNested); continue; }
				// Any other yielded value resumes on the next frame, while Unity gives its other
				// yield instructions, such as WaitForEndOfFrame, their own timing.
				if (lYield is WaitForSeconds w) c.mWait = Time.time + w.mSeconds;
				else if (lYield is Coroutine) c.mWait = lYield;
				return;
			}
			c.mbDone = true;
		}
		#endregion

		#region Instantiate
		internal static T Clone<T>(T pOriginal, Transform pParent) where T : Object
		{
			GameObject lSource = pOriginal is Component comp ? comp.gameObject : pOriginal as GameObject;
			Dictionary<Object, Object> lMap = new Dictionary<Object, Object>();
			bool lWas = sbBuilding;
			sbBuilding = true;
			GameObject lCopy;
			try
			{
				lCopy = CopyTree(lSource, lMap);
				lCopy.name = lSource.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in lMap.ToList()) CopyFields(p.Key, p.Value, lMap);
				if (pParent != null) lCopy.transform.SetParent(pParent, false);
			}
			finally { sbBuilding = lWas; }
			if (lCopy.activeInHierarchy) Wake(lCopy);
			return pOriginal is GameObject ? (T)(Object)lCopy : (T)lMap[pOriginal];
		}

		static GameObject CopyTree(GameObject pSource, Dictionary<Object, Object> pMap)
		{
			GameObject lCopy = new GameObject(pSource.name);
			lCopy.tag = pSource.tag;
			lCopy.mbActiveSelf = pSource.mbActiveSelf;
			pMap[pSource] = lCopy;
			foreach (Component c in pSource.mComponents)
			{
				Component lNew = c is Transform ? (Component)lCopy.AddComponent(c.GetType() == typeof(RectTransform) ? typeof(RectTransform) : typeof(Transform))
					: lCopy.AddComponent(c.GetType());
				if (c is Transform && !(c is RectTransform)) lNew = lCopy.transform;
				pMap[c] = lNew;
			}
			Transform t = pSource.transform, n = lCopy.transform;
			n.mLocalPosition = t.mLocalPosition; n.mLocalRotation = t.mLocalRotation; n.mLocalScale = t.mLocalScale;
			foreach (Transform c in t.mChildren)
			{
				GameObject lChild = CopyTree(c.gameObject, pMap);
				lChild.transform.mParent = n;
				n.mChildren.Add(lChild.transform);
			}
			return lCopy;
		}

		static void CopyFields(Object pFrom, Object pTo, Dictionary<Object, Object> pMap)
		{
			if (pFrom is GameObject) return;
			for (Type t = pFrom.GetType(); t != typeof(Component) && t != typeof(Transform) && t != null; t = t.BaseType)
			{
				if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
				// Every instance field is copied, including private ones without SerializeField,
				// while Unity's Instantiate copies only serialized fields.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(pTo, Remap(f.GetValue(pFrom), pMap));
			}
			if (pFrom is Behaviour b) ((Behaviour)pTo).enabled = b.enabled;
		}

		/// References into the copied hierarchy point at the copies; arrays and the game's own
		/// serializable classes are copied too, as Unity copies serialized data.
		static object Remap(object pValue, Dictionary<Object, Object> pMap)
		{
			if (pValue is Object o) return pMap.TryGetValue(o, out Object lNew) ? lNew : o;
			Type t = pValue == null ? null : pValue.GetType();
			if (pValue is Array a)
			{
				Array lCopy = (Array)a.Clone();
				for (int i = 0; i < lCopy.Length; i++) lCopy.SetValue(Remap(lCopy.GetValue(i), pMap), i);
				return lCopy;
			}
			// Lists and other types from the core library come back as the same object, so a clone
			// shares them with its original, while Unity gives the clone its own copy of a
			// serialized list.
			if (t == null || !t.IsClass || !t.IsSerializable || t.Assembly == typeof(object).Assembly) return pValue;
			object lCopied = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(lCopied, Remap(f.GetValue(pValue), pMap));
			return lCopied;
		}
		#endregion

		#region Input typed by the start program
		public static void KeyPress(KeyCode pKey)
		{
			Input.sDown.Add(pKey); Input.sHeld.Add(pKey);
			Step();
			Input.sHeld.Remove(pKey); Input.sUp.Add(pKey);
			Step();
		}

		public static void Mouse(bool pDown, Vector3 pPosition)
		{
			Input.mousePosition = pPosition;
			if (pDown) { Input.sMouseDown = Input.sMouseHeld = true; }
			else { Input.sMouseUp = true; Input.sMouseHeld = false; }
			Step();
		}

		public static void Touch(int pFingerId, TouchPhase pPhase, Vector2 pPosition)
		{
			int i = Input.sTouches.FindIndex(t => t.fingerId == pFingerId);
			Touch lTouch = new Touch { fingerId = pFingerId, phase = pPhase, position = pPosition };
			if (i >= 0) { lTouch.deltaPosition = pPosition - Input.sTouches[i].position; Input.sTouches[i] = lTouch; }
			else Input.sTouches.Add(lTouch);
			Step();
		}
		#endregion
	}
}
