/*
 * Rotates the attached camera from a single-finger drag. Update first applies any pending movement
 * through GunMovement and then scans the touches. The first touch to begin while no finger is
 * tracked is latched by its fingerId; its moves update the target screen position, and its end or
 * cancel releases it. Escape quits the application.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CameraMovement : MonoBehaviour {
	
	bool mbrun;
	bool mbtouchMove;

	Vector3 mvMouseInitialPos;
	float mfXOffSet;
	float mfYOffSet;
	
	public float mfTouchSensitivity;
	public float mfMaxLim = 90, mfMinLim = -80;
	int itouchID;
	[SerializeField]
	Vector3 deltaposition,mvCurrentPosition,mvTargetPos,mvInitialAngle;
	int miFingerId;
	[SerializeField]
	private Vector3 mcurrentVelocity = new Vector3(0, 0, 0);
	[SerializeField]
	Vector3 temp = Vector3.zero;
	IList<int> listiTouchId = new List<int>();
	

	public static CameraMovement _cs_cameraMovement = null;

	void Awake() {
		// The last instance to wake is exposed through this static field.
		_cs_cameraMovement = this;
	}

	void Start() {
		OnStart();
	}

	public void OnStart() {
		mfTouchSensitivity = mfTouchSensitivity;
		mvTargetPos = transform.position;
		mvInitialAngle = transform.eulerAngles;
		mvCurrentPosition = mvTargetPos;
		itouchID = 0;
		mbrun = false;
		mcurrentVelocity = Vector3.zero;
		deltaposition = Vector3.zero;
		mbtouchMove = false;
	}

	void Update () {

		GunMovement ();

		for(int i=0;i <Input.touchCount; i++) {
			if(Input.GetTouch(i).phase == TouchPhase.Began && !mbtouchMove) {
				SetTargetPos(Input.GetTouch(i).position);
				mvMouseInitialPos = Input.GetTouch(i).position;
				miFingerId = Input.GetTouch(i).fingerId;
				mbtouchMove = true;
			}
			if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
				if(miFingerId == Input.GetTouch(i).fingerId) {
					mbtouchMove = false;
				}
			}
			if(Input.GetTouch(i).phase == TouchPhase.Moved) {
				if(miFingerId == Input.GetTouch(i).fingerId) {
					SetTargetPos(Input.GetTouch(i).position);
				}
			}
		}

		if(Input.GetKey(KeyCode.Escape)) {	
			Application.Quit();
		}
	}

	public void SetTargetPos(Vector2 Pos) {
		mvTargetPos = Pos;
	}

	public void GunMovement() {

		// Vector3 equality is approximate, so the easing stops once the eased point comes within a
		// tiny distance of the target.
		if(mvCurrentPosition == mvTargetPos)
			return;
		
		mvCurrentPosition = mvTargetPos;
		// With fixedDeltaTime 0.02 this moves 8% of the way from the last point. A 100 px jump to
		// the right gives a delta.x of -8, which raises yaw by 0.16 times the sensitivity.
		mvCurrentPosition = Vector2.Lerp(mvMouseInitialPos,mvCurrentPosition,Time.fixedDeltaTime*4);
		
		deltaposition 	 =  mvMouseInitialPos - mvCurrentPosition;
		mvMouseInitialPos = mvCurrentPosition;
		
		mfXOffSet += deltaposition.y * Time.fixedDeltaTime * mfTouchSensitivity;
		mfYOffSet -= deltaposition.x * Time.fixedDeltaTime * mfTouchSensitivity;
		
		// Only pitch is clamped, to the range mfMinLim to mfMaxLim, so yaw can keep growing.
		mfXOffSet = Mathf.Clamp(mfXOffSet,mfMinLim,mfMaxLim);
		// SmoothDamp always starts from the initial angle and uses a tiny smooth time, so the
		// result is essentially the initial angle plus the offsets.
		transform.eulerAngles = Vector3.SmoothDamp(mvInitialAngle,mvInitialAngle+new Vector3(mfXOffSet,mfYOffSet,0),ref temp, Time.fixedDeltaTime*0.00001f);
	}

	private void SetSensitivityFactor() {
		mfTouchSensitivity = mfTouchSensitivity;
	}
}
