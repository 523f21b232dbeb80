/*
 * Keeps this tag at its starting local offset and turned toward the camera position recorded at
 * Awake.
 */
using UnityEngine;

public class SoldierTag : MonoBehaviour {

	Transform mtTrans;
	Vector3 mvCamPos;
	Vector3 mvLocalPos;

	void Awake () {
		mtTrans = transform;
		mvLocalPos = mtTrans.localPosition;
		mvCamPos = Camera.main.transform.position;
	}
	
	void Update () {
		mtTrans.LookAt( mvCamPos );
		mtTrans.localPosition = mvLocalPos;
	}
}
