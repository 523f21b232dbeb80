// Stand-in for the Unity engine: Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 mLocalPosition;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		internal void ReplaceWith(Transform pOther)
		{
			pOther.mLocalPosition = mLocalPosition;
			pOther.mLocalRotation = mLocalRotation;
			pOther.mLocalScale = mLocalScale;
			pOther.mParent = mParent;
			if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(this)] = pOther;
			pOther.mChildren.AddRange(mChildren);
			foreach (Transform c in mChildren) c.mParent = pOther;
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform pParent) { SetParent(pParent, true); }
		public void SetParent(Transform pParent, bool pWorldPositionStays)
		{
			Vector3 lPos = position; Quaternion lRot = rotation; Vector3 lScale = lossyScale;
			bool lWasActive = gameObject.activeInHierarchy;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = pParent;
			if (pParent != null) pParent.mChildren.Add(this);
			if (pWorldPositionStays)
			{
				position = lPos; rotation = lRot;
				Vector3 lParentScale = pParent != null ? pParent.lossyScale : Vector3.one;
				mLocalScale = new Vector3(Div(lScale.x, lParentScale.x), Div(lScale.y, lParentScale.y), Div(lScale.z, lParentScale.z));
			}
			bool lIsActive = gameObject.activeInHierarchy;
			if (lWasActive && !lIsActive) EngineHost.Deactivated(gameObject);
			else if (!lWasActive && lIsActive) EngineHost.Wake(gameObject);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int pIndex) { return mChildren[pIndex]; }
		public Transform Find(string pName)
		{
			Transform lCurrent = this;
			foreach (string lPart in pName.Split('/'))
			{
				lCurrent = lCurrent.mChildren.Find(c => c.name == lPart);
				if (lCurrent == null) return null;
			}
			return lCurrent;
		}
		public Transform FindChild(string pName) { return Find(pName); }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Scales are multiplied axis by axis up the parent chain, and any rotation between parent
		/// and child is ignored. Under a rotated parent with unequal scales this gives other values
		/// than Unity, which takes lossyScale from the world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 pPoint) { return position + rotation * Vector3.Scale(lossyScale, pPoint); }
		public Vector3 InverseTransformPoint(Vector3 pPoint)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (pPoint - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}

		public void LookAt(Transform pTarget) { if (pTarget != null) LookAt(pTarget.position); }
		public void LookAt(Vector3 pPoint)
		{
			Vector3 lDir = pPoint - position;
			if (lDir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(lDir);
		}
		public void Rotate(float x, float y, float z) { mLocalRotation = mLocalRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 pEuler) { Rotate(pEuler.x, pEuler.y, pEuler.z); }
	}

	/// UI layout: the anchors place the rect inside its parent's rect (a root canvas fills the screen),
	/// anchoredPosition is the pivot's offset from them; offsets follow from it, the size and the pivot.
	/// Resizing a rect or moving its anchors keeps its own and its children's anchored positions.
	public sealed class RectTransform : Transform
	{
		Vector2 mAnchorMin = new Vector2(0.5f, 0.5f), mAnchorMax = new Vector2(0.5f, 0.5f), mSizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin { get { return mAnchorMin; } set { Layout(() => mAnchorMin = value); } }
		public Vector2 anchorMax { get { return mAnchorMax; } set { Layout(() => mAnchorMax = value); } }
		public Vector2 sizeDelta { get { return mSizeDelta; } set { Layout(() => mSizeDelta = value); } }

		void Layout(System.Action pChange)
		{
			RectTransform[] lRects = GetComponentsInChildren<RectTransform>(true);
			Vector2[] lKept = System.Array.ConvertAll(lRects, r => r.anchoredPosition);
			pChange();
			for (int i = 0; i < lRects.Length; i++) lRects[i].anchoredPosition = lKept[i];
		}

		internal Vector2 size
		{
			get
			{
				RectTransform p = mParent as RectTransform;
				if (p != null) return Vector2.Scale(p.size, mAnchorMax - mAnchorMin) + mSizeDelta;
				// In this stub a root rect with a Canvas takes the screen size whatever its
				// renderMode. Unity sizes only screen-space canvases to the screen and lets a
				// world-space canvas keep its own size.
				return GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height) : mSizeDelta;
			}
		}

		/// The pivot's place in the parent's local space when anchoredPosition is zero.
		Vector2 AnchorPoint
		{
			get
			{
				RectTransform p = mParent as RectTransform;
				return p == null ? Vector2.zero : Vector2.Scale(p.size, mAnchorMin + Vector2.Scale(mAnchorMax - mAnchorMin, pivot) - p.pivot);
			}
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(mLocalPosition.x, mLocalPosition.y) - AnchorPoint; }
			set { Vector2 a = AnchorPoint; mLocalPosition.x = value.x + a.x; mLocalPosition.y = value.y + a.y; }
		}
		public Vector3 anchoredPosition3D
		{
			get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, mLocalPosition.z); }
			set { anchoredPosition = value; mLocalPosition.z = value.z; }
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 lOffset = value - offsetMin;
				sizeDelta -= lOffset;
				anchoredPosition += Vector2.Scale(lOffset, Vector2.one - pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 lOffset = value - offsetMax;
				sizeDelta += lOffset;
				anchoredPosition += Vector2.Scale(lOffset, pivot);
			}
		}
	}
}
