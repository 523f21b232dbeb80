/*
 * Each frame, keeps this object at a fixed offset from _Character and turns it toward the camera
 * position recorded once in Start.
 */
using UnityEngine;

public class HealthHandler : MonoBehaviour {

	[SerializeField]
	Transform _Character;
	[SerializeField]
	Vector3 mvDistance;

	Transform mtTrans;
	Vector3 mvCamPos;

	void Start () {
		mtTrans = transform;
		mvCamPos = Camera.main.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		mtTrans.position = _Character.position + mvDistance;
		mtTrans.LookAt( mvCamPos );
	}
}
