// Stand-in for the Unity engine: camera projections, colliders, raycasts, triggers and NavMeshAgent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Gives the stub scene simple geometry. Cameras project through the Screen size, box and
	/// sphere colliders answer the ray and point tests that Physics uses for raycasts and trigger
	/// checks, and an agent walks straight to its goal.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				return EngineHost.sBehaviours.OfType<Camera>().FirstOrDefault(c => !c.mbDestroyed && c.isActiveAndEnabled && c.tag == "MainCamera");
			}
		}
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		float TanHalf { get { return Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ViewportPointToRay(Vector3 pPoint)
		{
			float lX = (pPoint.x - 0.5f) * 2, lY = (pPoint.y - 0.5f) * 2;
			if (orthographic)
				return new Ray(transform.position + transform.right * (lX * orthographicSize * aspect) + transform.up * (lY * orthographicSize), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(lX * TanHalf * aspect, lY * TanHalf, 1));
		}
		public Ray ScreenPointToRay(Vector3 pPoint) { return ViewportPointToRay(ScreenToViewportPoint(pPoint)); }
		public Vector3 ScreenToViewportPoint(Vector3 pPoint) { return new Vector3(pPoint.x / Screen.width, pPoint.y / Screen.height, pPoint.z); }

		/// The point at depth z (along the view direction) under the screen point.
		public Vector3 ScreenToWorldPoint(Vector3 pPoint)
		{
			Ray lRay = ScreenPointToRay(pPoint);
			float lAlong = Vector3.Dot(lRay.direction, transform.forward);
			return lRay.origin + lRay.direction * (pPoint.z / (lAlong == 0 ? 1 : lAlong));
		}

		public Vector3 WorldToViewportPoint(Vector3 pPoint)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (pPoint - transform.position);
			if (orthographic)
				return new Vector3(l.x / (2 * orthographicSize * aspect) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
			float lZ = l.z == 0 ? 1e-5f : l.z;
			return new Vector3(l.x / (lZ * TanHalf * aspect) * 0.5f + 0.5f, l.y / (lZ * TanHalf) * 0.5f + 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 pPoint)
		{
			Vector3 v = WorldToViewportPoint(pPoint);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal abstract bool Hit(Ray pRay, out float pDistance);
		internal abstract bool Contains(Vector3 pPoint);
		internal abstract Vector3 WorldCenter { get; }
	}

	/// A box in the object's own space: it turns and scales with the transform.
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override bool Contains(Vector3 pPoint)
		{
			Vector3 l = transform.InverseTransformPoint(pPoint) - center;
			return Mathf.Abs(l.x) <= size.x / 2 && Mathf.Abs(l.y) <= size.y / 2 && Mathf.Abs(l.z) <= size.z / 2;
		}
		internal override bool Hit(Ray pRay, out float pDistance)
		{
			Vector3 o = transform.InverseTransformPoint(pRay.origin) - center;
			Vector3 d = transform.InverseTransformPoint(pRay.origin + pRay.direction) - center - o;
			float lNear = float.NegativeInfinity, lFar = float.PositiveInfinity;
			pDistance = 0;
			for (int i = 0; i < 3; i++)
			{
				float lO = i == 0 ? o.x : i == 1 ? o.y : o.z, lD = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lHalf = (i == 0 ? size.x : i == 1 ? size.y : size.z) / 2;
				if (Mathf.Abs(lD) < 1e-9f) { if (Mathf.Abs(lO) > lHalf) return false; continue; }
				float t1 = (-lHalf - lO) / lD, t2 = (lHalf - lO) / lD;
				lNear = Mathf.Max(lNear, Mathf.Min(t1, t2));
				lFar = Mathf.Min(lFar, Mathf.Max(t1, t2));
			}
			if (lNear > lFar || lFar < 0) return false;
			pDistance = Mathf.Max(lNear, 0);
			return true;
		}
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override bool Contains(Vector3 pPoint) { return Vector3.Distance(pPoint, WorldCenter) <= WorldRadius; }
		internal override bool Hit(Ray pRay, out float pDistance)
		{
			Vector3 lTo = WorldCenter - pRay.origin;
			float lAlong = Vector3.Dot(lTo, pRay.direction), r = WorldRadius;
			float lMiss = lTo.sqrMagnitude - lAlong * lAlong;
			pDistance = 0;
			if (lMiss > r * r) return false;
			float lHalf = Mathf.Sqrt(r * r - lMiss);
			if (lAlong + lHalf < 0) return false;
			pDistance = Mathf.Max(lAlong - lHalf, 0);
			return true;
		}
	}

	public static class Physics
	{
		static readonly HashSet<KeyValuePair<Collider, Collider>> sInside = new HashSet<KeyValuePair<Collider, Collider>>();

		static IEnumerable<Collider> Live()
		{
			return EngineHost.sObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// Trigger colliders are never hit here, unlike Unity, whose raycasts by default also hit
		/// triggers.
		/// </summary>
		public static bool Raycast(Ray pRay, out RaycastHit pHit) { return Cast(pRay, out pHit, Mathf.Infinity, false); }
		public static bool Raycast(Ray pRay, out RaycastHit pHit, float pMaxDistance) { return Cast(pRay, out pHit, pMaxDistance, false); }

		/// Every collider on the ray, nearest first; trigger colliders are not hit.
		public static RaycastHit[] RaycastAll(Ray pRay, float pMaxDistance = Mathf.Infinity) { return All(pRay, pMaxDistance, false).ToArray(); }

		static List<RaycastHit> All(Ray pRay, float pMaxDistance, bool pTriggers)
		{
			List<RaycastHit> lHits = new List<RaycastHit>();
			foreach (Collider c in Live())
			{
				float d;
				if ((pTriggers || !c.isTrigger) && c.Hit(pRay, out d) && d <= pMaxDistance)
					lHits.Add(new RaycastHit { collider = c, distance = d, point = pRay.GetPoint(d) });
			}
			return lHits.OrderBy(h => h.distance).ToList();
		}

		internal static bool Cast(Ray pRay, out RaycastHit pHit, float pMaxDistance, bool pTriggers)
		{
			List<RaycastHit> lHits = All(pRay, pMaxDistance, pTriggers);
			pHit = lHits.FirstOrDefault();
			return lHits.Count > 0;
		}

		/// OnTriggerEnter goes to both objects once, when another collider's centre comes inside a trigger.
		internal static void Triggers()
		{
			List<Collider> lAll = Live().ToList();
			HashSet<KeyValuePair<Collider, Collider>> lNow = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider t in lAll.Where(c => c.isTrigger))
				foreach (Collider o in lAll)
					if (o.gameObject != t.gameObject && t.Contains(o.WorldCenter))
					{
						KeyValuePair<Collider, Collider> lPair = new KeyValuePair<Collider, Collider>(t, o);
						lNow.Add(lPair);
						if (sInside.Contains(lPair)) continue;
						t.gameObject.SendMessage("OnTriggerEnter", o);
						o.gameObject.SendMessage("OnTriggerEnter", t);
					}
			// A pair that no longer overlaps is simply dropped and gets no OnTriggerExit, unlike
			// Unity. No Rigidbody is needed here, while Unity needs one on either object.
			sInside.Clear();
			sInside.UnionWith(lNow);
		}
	}

	/// Moves straight toward its destination at speed (scaled time) and faces the way it moves; no path finding.
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 mDestination;
		bool mbHasPath;
		public bool isStopped;

		public Vector3 destination { get { return mDestination; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 pTarget) { mDestination = pTarget; mbHasPath = true; return true; }
		public float remainingDistance { get { return mbHasPath ? Vector3.Distance(transform.position, mDestination) : 0; } }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }

		internal override void EngineUpdate()
		{
			if (!mbHasPath || isStopped) return;
			Vector3 lTo = mDestination - transform.position;
			float lStep = speed * Time.deltaTime;
			if (lTo.magnitude <= lStep) transform.position = mDestination;
			else transform.position += lTo.normalized * lStep;
			Vector3 lFlat = new Vector3(lTo.x, 0, lTo.z);
			// The agent turns at once and moves at full speed with no acceleration, unlike Unity's
			// agent, which turns at its angular speed and speeds up over time.
			if (lFlat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(lFlat);
		}
	}
}
