/*
 * Turns drag input into rotation and applies the scope zoom. On touch devices it follows one
 * finger, skipping a finger id reserved by SetAvoidFingureID; on desktop it follows the held left
 * mouse button. Either way the pointer position goes into mvTargetPos, and GunMovement turns
 * pointer motion into accumulated pitch and yaw offsets, scaled by a sensitivity that drops to 15%
 * while aimed, then clamps the view. Slider zoom values arrive through SetSniperFieldOfView, which
 * maps 0..1 onto a 12 to 2 degree field of view and asks PlayerAnimation to move into or out of
 * the scope. Update ignores input while the pause or game-over panel shows, once every enemy is
 * dead, or while LevelHandler reports a shot click.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{

    [SerializeField]
    private GameHandler _Handler;

    [SerializeField]
    private Camera _PlayerCamera;

    [SerializeField]
    private float _PlayerMoveSpeed = 5f;

    [SerializeField]
    private Transform _PlayerMoveTrans;

    private PlayerAnimation mPlayerAnimation;

    private Transform mtTrans;

    /// <summary>
    /// The finger currently steering. Only its moves and its release are honoured.
    /// </summary>
    private int miFingerId;
    private float mfRandomAngleTime;

    private float mfRandomAngleSpeed = 0.5f;
    private Vector3 tRandomAngle = new Vector3(0f, 0f, 0f);
    private Vector2 tRandomAngleSpeed = Vector2.zero;
    private Vector2 mfRandomCount = Vector2.zero;

    //touch movements variables
    private float mfTouchRotateSpeed;
    private float mfTouchMoveSpeed = 1f;
    /// <summary>
    /// -1 means no finger is excluded. A touch with this id never starts or continues a drag.
    /// </summary>
    private int miTouchAvoidFingureID = -1;


    private bool mbIsMobileDevice;
    /// <summary>
    /// True while a finger drag is in progress, so a second finger cannot take over.
    /// </summary>
    private bool mbSingleTouchFlag;
    private bool mbIsMovementActive;
    private bool mbIsMoveLeft;
    private bool mbIsAimActive;
    [SerializeField]
    private bool mbStartZooming;
    private bool mbIsInAim;
    private bool mbIsRandomMove;


    /// <summary>
    /// Zoom range: slider value 1 gives 2 degrees, and values just above 0.05 give nearly 12.
    /// </summary>
    private float mfFieldOfViewMin = 2f;
    private float mfFieldOfViewMax = 12f;

    //Camera rotation speed variable
    private float mfRotateSpeed = 5f;


    //Sniper values
    [SerializeField]
    private float mfSniperFieldOfView;

    [SerializeField]
    private Vector3 mvEulerAngle;

    //Mouse
    public float mfTouchSensitivity;
    private float mSpeed = 1f;
    public Vector3 _Angle;
    //variables for mouse movement in computer




    [SerializeField]
    private Vector3 mvMouseInitialPos;
    [SerializeField]
    private float mfXOffSet;
    [SerializeField]
    private float mfYOffSet;
    [SerializeField]
    private Vector3 deltaposition;
    [SerializeField]
    private Vector3 mcurrentVelocity = new Vector3(0, 0, 0);
    [SerializeField]
    private Vector3 mvCurrentPosition;
    [SerializeField]
    private Vector3 mvTargetPos;
    [SerializeField]
    private Vector3 mvInitialAngle;
    private float mInitSpeed;

    public Vector3 _RotateMin;
    public Vector3 _RotateMax;
    /// <summary>
    /// True while a left-mouse drag is in progress.
    /// </summary>
    private bool mbrun;


    public float mZoomValue;
    private bool mbIsZoomOut;


    private float mfTimeRandomDelay;
    private bool mbIsAimButtonActive;

    private bool _IsCardBoardControlActive;


    void Awake()
    {
        mtTrans = transform;
    }

    // Use this for initialization
    void Start()
    {
        mPlayerAnimation = GetComponent<PlayerAnimation>();
        mbIsMobileDevice = _Handler._IsMobileDevice;

        _IsCardBoardControlActive = false;

        //initialize player camera X,Y,Z angles
        mvEulerAngle = mtTrans.eulerAngles;
        mvTargetPos = mtTrans.eulerAngles;
        mvCurrentPosition = mvTargetPos;
        mvInitialAngle = mvCurrentPosition;

        mfSniperFieldOfView = mfFieldOfViewMax;

        float pWidth = Screen.width;


        // The inspector sensitivity becomes the base value, and 0 is replaced by 1 so that neither
        // the aimed nor the normal sensitivity ends up 0.
        mInitSpeed = mfTouchSensitivity;
        if (mInitSpeed == 0)
        {
            mInitSpeed = 1f;
        }
        SetAim(false);
    }

    public void SetMovement(bool pState, bool pIsMoveLeft)
    {
        mbIsMovementActive = pState;
        mbIsMoveLeft = pIsMoveLeft;
    }

    public void SetAim(bool pState)
    {
        mbIsInAim = pState;
        if (mbIsInAim)
        {
            // For example, a base of 1 gives 0.15 while aimed.
            mfTouchSensitivity = mInitSpeed * 0.15f;
        }
        else
        {
            mfTouchSensitivity = mInitSpeed;
        }
        Debug.Log("mSpeed :"+mfTouchSensitivity);
    }

    public void SetZoomingValues(float pMin, float pMax)
    {
    }

    public void SetSliderCameraZoom(bool pState)
    {
        mbIsAimButtonActive = pState;
    }

    public void SetAvoidFingureID(int pFingureID)
    {
        miTouchAvoidFingureID = pFingureID;
    }

    public void SetSniperFieldOfView(float pValue)
    {
        // Stored even when the call is then ignored because a shot or reload is in progress.
        mZoomValue = pValue;
        if (mPlayerAnimation._IsReloadGun)
        {
            return;
        }

        // Each direction notifies PlayerAnimation only once per change, because mbIsAimActive
        // tracks the last state sent.
        if (pValue <= 0.05f)
        {
            if (mbIsAimActive)
            {
                mbIsAimActive = false;
                mPlayerAnimation.SetAimSettlePos(true, false, false);
                mbStartZooming = false;
            }
        }
        else
        {
            if (!mbIsAimActive)
            {
              
                mbIsAimActive = true;
                mPlayerAnimation.SetAimSettlePos(true, true, false);
            }

			// Linear mapping, so a value of 0.5 gives 12 - 10 * 0.5 = 7 degrees.
			mfSniperFieldOfView = mfFieldOfViewMax - (mfFieldOfViewMax - mfFieldOfViewMin) * pValue;

            if (mbStartZooming)
            {
                _PlayerCamera.fieldOfView = mfSniperFieldOfView;
            }
        }
    }

    public void Reset()
    {
        // The flag is cleared first because SetSniperFieldOfView returns early while it is set.
        // Then the zoom is driven back to 0 and the slider moved home.
        if (mPlayerAnimation._IsReloadGun)
        {
            mPlayerAnimation._IsReloadGun = false;
        }
        SetSniperFieldOfView(0);


        _Handler._Slider.SetSlideLocalPos(0);

        mbStartZooming = false;
    }

    public void ResetPos()
    {
        // Rebases rotation on the current transform and discards the accumulated offsets.
        mfXOffSet = 0f;
        mfYOffSet = 0f;
        mvEulerAngle = mtTrans.eulerAngles;
        mvTargetPos = mtTrans.eulerAngles;
        mvCurrentPosition = mvTargetPos;
        mvInitialAngle = mvCurrentPosition;
    }

    public float GetSniperFOV()
    {
        return mfSniperFieldOfView;
    }

    public void SetActiveZooming(bool pState)
    {
        mbStartZooming = pState;
        // Clears the reload flag, so zoom slider input is accepted again.
        GetComponent<PlayerAnimation>()._IsReloadGun = false;

        if (mbStartZooming)
        {
            _PlayerCamera.fieldOfView = mfSniperFieldOfView;
        }
    }

    public void SetAnimatioForCardBoardZoomInRelise(bool pState)
    {
        mbIsZoomOut = pState;
    }

    // Update is called once per frame
    void Update()
    {
        // Pause and game-over panels block all look input.
        if (_Handler._GUIPause.gameObject.activeSelf || _Handler._GUIGameOver.gameObject.activeSelf)
        {
            return;
        }
        mbIsRandomMove = true;

        // Input stops once the dead count reaches the level total.
        if ( _Handler._EventHandler.miEnemiesDeadCount == _Handler._EventHandler.miTotalEnimesLevel || LevelHandler._Instance.isShootClicked)
        {
            return;
        }

        if (mbIsMobileDevice)
        {

			for (int i = 0; i < Input.touchCount; i++)
            {
				if (Input.GetTouch(i).phase == TouchPhase.Began)
                {	
					// A new touch starts a drag only when none is active and it is not the
					// excluded finger. Its position also becomes the baseline, so the first frame
					// turns nothing.
					if(!mbSingleTouchFlag)
					{
						if(miTouchAvoidFingureID != Input.GetTouch(i).fingerId)
						{
                        	SetTargetPos(Input.GetTouch(i).position);		
							mvMouseInitialPos = Input.GetTouch(i).position;
							miFingerId = Input.GetTouch(i).fingerId;
							mbSingleTouchFlag = true;
						}
					}
                } 
				else if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) 
				{
					if (miFingerId == Input.GetTouch(i).fingerId) 
					{
						// Syncing the current position makes GunMovement return early until the
						// next drag.
						mbSingleTouchFlag = false;
						mvCurrentPosition = mvTargetPos;
					}
				}
				else if (Input.GetTouch(i).phase == TouchPhase.Stationary) 
				{
					if (miFingerId == Input.GetTouch(i).fingerId) 
						{
                        }
				}
				else if (Input.GetTouch(i).phase == TouchPhase.Moved) 
				{
					if(miFingerId == Input.GetTouch(i).fingerId) 
					{
						if (Input.GetTouch(i).fingerId != miTouchAvoidFingureID)
						{
							SetTargetPos(Input.GetTouch(i).position);
						}
					}
				}
			}
        }
        else
        {
            if(LevelHandler._Instance.isShootClicked)
            {
                return;
            }

            // Mouse look is ignored while the slider zoom button is active.
            if (!mbIsAimButtonActive) {
                if (Input.GetMouseButtonDown(0) && !mbrun)
                {
                    SetTargetPos(Input.mousePosition);
                    mvMouseInitialPos = Input.mousePosition;
                    mbrun = true;
                }
                if (mbrun)
                {
                    SetTargetPos(Input.mousePosition);
                }

                if (Input.GetMouseButtonUp(0))
                {
                    mbrun = false;
                    mvCurrentPosition = mvTargetPos;
                }
            }
        }
        // Runs every frame that gets this far, but returns at once when the pointer has not moved.
        GunMovement();
    }
    


    private void ClampAngle()
    {
        // Euler angles come back in 0..360, so the allowed band wraps through 0.
        mvEulerAngle.x = mtTrans.localEulerAngles.x;
        mvEulerAngle.y = mtTrans.localEulerAngles.y;
        mvEulerAngle.z = 0f;

        // Pitch between 50 and 330 is out of range: values above 180 snap to 330 (-30) and the
        // rest to 50. So 340 is kept, 60 becomes 50 and 300 becomes 330.
        if (mvEulerAngle.x < 330f && mvEulerAngle.x > 50f)
        {
            if (mvEulerAngle.x > 180f)
            {
                mvEulerAngle.x = 330f;
            }
            else
            {
                mvEulerAngle.x = 50f;
            }

        }

        // Yaw uses the same wrap-around band, from 290 through 0 to 50.
        if (mvEulerAngle.y < 290f && mvEulerAngle.y > 50)
        {
            if (mvEulerAngle.y > 180f)
            {
                mvEulerAngle.y = 290f;
            }
            else
            {
                mvEulerAngle.y = 50f;
            }
        }
    }

    void SetRamdomMove()
    {
        // While aimed, adds sway: small sine offsets, at most 0.2 degrees on each axis, from
        // counters whose speeds are re-rolled at random.
        if (mbIsRandomMove && mbIsInAim)
        {
            if (Time.time >= mfTimeRandomDelay)
            {

                tRandomAngleSpeed.x = Random.Range(0.2f, 0.6f) * Time.deltaTime;
                tRandomAngleSpeed.y = Random.Range(0.2f, 0.6f) * Time.deltaTime;

                // New speeds are picked after a random wait of 0.2 to 1 s.
                mfTimeRandomDelay = Time.time + Random.Range(0.2f, 1f);
            }

            mfRandomCount.x += tRandomAngleSpeed.x;
            mfRandomCount.y += tRandomAngleSpeed.y;

            tRandomAngle.x = Mathf.Sin(mfRandomCount.x) * 0.2f;
            tRandomAngle.y = Mathf.Sin(mfRandomCount.y) * 0.2f;

            transform.localEulerAngles = mtTrans.localEulerAngles + tRandomAngle;
        }
    }

    /// <summary>
    /// Recoil. Lowering x tilts the view upward, by 0.25 degrees when scoped and 0.5 degrees
    /// otherwise.
    /// </summary>
    public void SetShootEffect()
    {
        Vector3 tmp = mtTrans.localEulerAngles;
        if (_Handler._PlayerAnimation.GetIsAimIn())
        {
            tmp.x -= 0.25f;
        }
        else
        {
            tmp.x -= 0.5f;
        }

        mtTrans.localEulerAngles = tmp;
    }

    public void SetTargetPos(Vector2 Pos)
    {
        // The screen position is stored in a Vector3 with z = 0.
        mvTargetPos = Pos;
    }

    public void GunMovement()
    {
        // Returns when the processed point has reached the pointer, which is also the state set
        // when a drag ends.
        if (mvCurrentPosition == mvTargetPos) {
			return;
		}

        mvCurrentPosition = mvTargetPos;
        
        // Smooths the pointer. With the default fixed step of 0.02 the factor is 0.08, so each
        // frame the processed point closes 8% of the remaining gap and keeps moving on later
        // frames.
        mvCurrentPosition = Vector2.Lerp(mvMouseInitialPos, mvCurrentPosition, Time.fixedDeltaTime * 4f);
        // Previous minus current: dragging right makes delta.x negative, which raises the yaw
        // offset, and dragging up lowers the pitch offset.
        deltaposition = mvMouseInitialPos - mvCurrentPosition;
        mvMouseInitialPos = mvCurrentPosition;

        mfXOffSet += deltaposition.y * Time.fixedDeltaTime * mfTouchSensitivity;
        mfYOffSet -= deltaposition.x * Time.fixedDeltaTime * mfTouchSensitivity;

		// With a smooth time near zero, SmoothDamp returns, in effect, the target, so rotation
		// becomes the base angle plus the offsets.
		mtTrans.eulerAngles = Vector3.SmoothDamp (mvInitialAngle,
		                                          mvInitialAngle + new Vector3 (
   		 										  mfXOffSet, mfYOffSet, 0f),
												  ref mcurrentVelocity,
														Time.fixedDeltaTime * (0.00001f));

        ClampAngle();
        // A clamped view takes the offsets back to the limit, so a drag back turns it at once.
        mfXOffSet += Mathf.DeltaAngle(mtTrans.localEulerAngles.x, mvEulerAngle.x);
        mfYOffSet += Mathf.DeltaAngle(mtTrans.localEulerAngles.y, mvEulerAngle.y);
        mvEulerAngle.z = 0;
		// Writes the clamped angles back with roll forced to 0.
		mtTrans.localEulerAngles = mvEulerAngle;
    }
}
