// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Builds Unity's object model on the EngineHost lists. A destroyed object compares equal to
	/// null and tests false, as in Unity. Components are found by scanning each GameObject's
	/// component list, and timed calls and coroutines are queued for the host to run.
	/// </summary>
	public class Object
	{
		string mName = "";
		internal bool mbDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object pObj) { return !IsNull(pObj); }
		static bool IsNull(Object pObj) { return ReferenceEquals(pObj, null) || pObj.mbDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T pOriginal) where T : Object { return EngineHost.Clone(pOriginal, null); }
		public static T Instantiate<T>(T pOriginal, Vector3 pPos, Quaternion pRot) where T : Object
		{
			T lClone = EngineHost.Clone(pOriginal, null);
			Transform lTrans = lClone is GameObject g ? g.transform : ((Component)(Object)lClone).transform;
			lTrans.position = pPos;
			lTrans.rotation = pRot;
			return lClone;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.ActiveObjects().SelectMany(g => typeof(T) == typeof(GameObject) ? new Object[] { g } : g.mComponents.Cast<Object>()).OfType<T>().ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static void Destroy(Object pObj) { if (pObj) EngineHost.sDestroyQueue.Add(pObj); }
		/// <summary>
		/// The delay is ignored and the object is queued as in Destroy, unlike Unity, which
		/// destroys it only after that many seconds.
		/// </summary>
		public static void Destroy(Object pObj, float pDelay) { Destroy(pObj); }
		public static void DestroyImmediate(Object pObj) { EngineHost.DestroyNow(pObj); }
		public static void DontDestroyOnLoad(Object pObj)
		{
			GameObject lGo = pObj is Component c ? c.gameObject : pObj as GameObject;
			if (lGo) lGo.transform.root.gameObject.mbPersistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mbActiveSelf = true;
		internal bool mbPersistent;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string pName, params Type[] pComponents)
		{
			name = pName;
			mTransform = new Transform();
			Attach(mTransform);
			EngineHost.sObjects.Add(this);
			foreach (Type t in pComponents) AddComponent(t);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mbActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mbActiveSelf && !mbDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component pComp) { pComp.mGameObject = this; mComponents.Add(pComp); }

		public void SetActive(bool pState)
		{
			if (mbActiveSelf == pState) return;
			bool lWas = activeInHierarchy;
			mbActiveSelf = pState;
			if (lWas && !activeInHierarchy) EngineHost.Deactivated(this);
			else if (!lWas && activeInHierarchy) EngineHost.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type pType)
		{
			foreach (RequireComponent r in pType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			if (pType == typeof(RectTransform))
			{
				if (mTransform is RectTransform) return mTransform;
				RectTransform lRect = new RectTransform();
				mTransform.ReplaceWith(lRect);
				mComponents[mComponents.IndexOf(mTransform)] = lRect;
				lRect.mGameObject = this;
				mTransform = lRect;
				return lRect;
			}
			Component lComp = (Component)Activator.CreateInstance(pType, true);
			Attach(lComp);
			EngineHost.Added(lComp);
			return lComp;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type pType)
		{
			foreach (Component c in mComponents) if (!c.mbDestroyed && pType.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return mComponents.Where(c => !c.mbDestroyed && c is T).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false)
		{
			List<T> lList = new List<T>();
			Collect(mTransform, pIncludeInactive, lList);
			return lList.ToArray();
		}
		static void Collect<T>(Transform pTrans, bool pInactive, List<T> pList)
		{
			if (!pInactive && !pTrans.gameObject.activeInHierarchy) return;
			pList.AddRange(pTrans.gameObject.GetComponents<T>());
			for (int i = 0; i < pTrans.childCount; i++) Collect(pTrans.GetChild(i), pInactive, pList);
		}
		public T GetComponentInChildren<T>() { T[] l = GetComponentsInChildren<T>(); return l.Length > 0 ? l[0] : default(T); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && (object)c is Component comp && comp) return c;
			}
			return default(T);
		}

		public static GameObject Find(string pName)
		{
			return EngineHost.sObjects.FirstOrDefault(g => !g.mbDestroyed && g.name == pName && g.activeInHierarchy);
		}

		public void SendMessage(string pMethod) { SendMessage(pMethod, null); }
		public void SendMessage(string pMethod, object pValue)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) EngineHost.Call(b, pMethod, pValue);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type pType) { return mGameObject.GetComponent(pType); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false) { return mGameObject.GetComponentsInChildren<T>(pIncludeInactive); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public void SendMessage(string pMethod, object pValue = null) { mGameObject.SendMessage(pMethod, pValue); }
		public void SendMessage(string pMethod, object pValue, SendMessageOptions pOptions) { mGameObject.SendMessage(pMethod, pValue); }
	}

	public class Behaviour : Component
	{
		bool mbEnabled = true;
		internal bool mbAwake, mbStarted;
		internal virtual void EngineUpdate() { }
		public bool isActiveAndEnabled { get { return mbEnabled && gameObject.activeInHierarchy; } }
		public bool enabled
		{
			get { return mbEnabled; }
			set
			{
				if (mbEnabled == value) return;
				mbEnabled = value;
				if (mbAwake && gameObject.activeInHierarchy) EngineHost.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string pMethod, float pTime) { EngineHost.sInvokes.Add(new EngineHost.Pending(this, pMethod, Time.time + pTime, -1)); }
		public void InvokeRepeating(string pMethod, float pTime, float pRate) { EngineHost.sInvokes.Add(new EngineHost.Pending(this, pMethod, Time.time + pTime, pRate)); }
		public void CancelInvoke() { EngineHost.sInvokes.RemoveAll(p => p.mOwner == this); }
		public void CancelInvoke(string pMethod) { EngineHost.sInvokes.RemoveAll(p => p.mOwner == this && p.mMethod == pMethod); }

		public Coroutine StartCoroutine(IEnumerator pRoutine) { return EngineHost.StartCoroutine(this, pRoutine, null); }
		public Coroutine StartCoroutine(string pMethod) { return StartCoroutine(pMethod, null); }
		public Coroutine StartCoroutine(string pMethod, object pValue)
		{
			MethodInfo lMethod = EngineHost.FindMethod(GetType(), pMethod);
			object[] lArgs = lMethod.GetParameters().Length == 0 ? null : new object[] { pValue };
			return EngineHost.StartCoroutine(this, (IEnumerator)lMethod.Invoke(this, lArgs), pMethod);
		}
		public void StopCoroutine(string pMethod) { EngineHost.sCoroutines.RemoveAll(c => c.mOwner == this && c.mMethod == pMethod); }
		public void StopCoroutine(IEnumerator pRoutine) { EngineHost.sCoroutines.RemoveAll(c => c.mOwner == this && c.mRoot == pRoutine); }
		public void StopCoroutine(Coroutine pRoutine) { EngineHost.sCoroutines.Remove(pRoutine); }
		public static void print(object pMessage) { Debug.Log(pMessage); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal string mMethod;
		internal IEnumerator mRoot;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal int mFrame;
		internal bool mbDone;
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float pSeconds) { mSeconds = pSeconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string pText) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string pMenu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type;
		public RequireComponent(Type pType) { m_Type = pType; }
	}
}
