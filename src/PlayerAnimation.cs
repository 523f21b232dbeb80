/*
 * Drives the player's gun. It picks which of two gun objects is active from a saved preference,
 * plays the gun's shoot and bolt animations, and slides the gun between a hip position and a
 * scoped position while swapping the crosshair and scope overlays. A shot sent through
 * SetAnimation blocks further shots through IsReloadActive; a delayed callback then either starts
 * a reload, when the level reports zero bullets, or returns to idle. SetAimSettlePos starts an aim
 * change and Update finishes it over several frames, lerping by mfAimTime and, once that reaches
 * 1, applying PlayerControl's sniper field of view. A repeating SetScope check keeps the overlays
 * in line with the camera's current field of view.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{

    /// <summary>
    /// True from the start of a shot or bolt until idle or the bolt callback. PlayerControl ignores
    /// zoom slider changes while it is set.
    /// </summary>
    public bool _IsReloadGun;

    [SerializeField]
    private GameHandler _Handler;

    [SerializeField]
    private Transform _Gun;

    [SerializeField]
    private Animation _PlayerAnimation;

    //player Gun s
    public GameObject _SniperGun;
    public GameObject _M24Gun;

    [SerializeField]
    private Vector3 mvAimInitPos;
    [SerializeField]
    private Vector3 mvAimTargetPos;


    [SerializeField]
    private float _AimAniSpeed;

    [SerializeField]
    private GameObject _TargetPoint;

    [SerializeField]
    private GameObject _TargetAim;

    [SerializeField]
    private GameObject _TargetSlider;

    [SerializeField]
    private Camera _SniperCamera;

    private Camera _GUICamera;

    private bool mbStopInputs;

    /// <summary>
    /// Set by SetAimSettlePos; while true, Update advances the gun slide each frame.
    /// </summary>
    [SerializeField]
    private bool mbStartAimPos;

    [SerializeField]
    private bool mbIsAimIn;

    /// <summary>
    /// Marks a pending reload. ReloadAnimationCompletes uses it to restore the aim afterwards, and
    /// Update uses it to start a bolt that was deferred until a zoom-out finished.
    /// </summary>
    [SerializeField]
    private bool IsReload;
    /// <summary>
    /// While true, SetAnimation ignores further shoot requests, so one shot must be resolved before
    /// the next can start.
    /// </summary>
    public bool IsReloadActive;

    /// <summary>
    /// Slide progress from 0 to 1. Each aim toggle resets it to 0.
    /// </summary>
    [SerializeField]
    private float mfAimTime;

    [SerializeField]
    private float mfNormalFOV;

    [SerializeField]
    private float mfCurrentFOV;

    private float mfFieldOfViewMax = 6f;
    
    //gun selection 
    private void Awake()
    {
        EnablePlayerGun();
                    
    }
    public void EnablePlayerGun(){
    
        // Value 1 selects the sniper and 2 selects the M24. Any other value, including the 0 that
        // GetInt returns for a missing key, leaves both objects and the inspector's _Gun and
        // _PlayerAnimation unchanged.
        if (PlayerPrefs.GetInt("GunSelected") == 1){
            _Gun= _SniperGun.transform;
            _PlayerAnimation =_SniperGun.GetComponent<Animation>();
            _M24Gun.SetActive(false);
            _SniperGun.SetActive(true);
        
        }else if(PlayerPrefs.GetInt("GunSelected") == 2){
            _Gun= _M24Gun.transform;
            _PlayerAnimation =_M24Gun.GetComponent<Animation>();
            _SniperGun.SetActive(false);
            _M24Gun.SetActive(true);
            
        }
    
    }

    // Use this for initialization
    void Start()
    {
       
        if(_GUICamera == null)
        {
            // Looked up by name only when SetGuiCamera has not already supplied a camera.
            _GUICamera = GameObject.Find("00 GUICamera").GetComponent<Camera>();
        }

        // Captures the unzoomed field of view so zooming out can restore it exactly. SetScope also
        // compares against it to tell whether the camera is zoomed.
        mfNormalFOV = _SniperCamera.fieldOfView;

        // _Ratio above 1.75 moves the hip position to z 0.401, and below 1.35 to z 0.239. Values
        // in between keep the inspector's position.
        if(LevelHandler._Instance._Ratio > 1.75f)
        {
            mvAimInitPos = new Vector3 (0.0951f, -0.0405f, 0.401f);
        }
        else if(LevelHandler._Instance._Ratio < 1.35f)
        {
            mvAimInitPos = new Vector3 (0.0951f, -0.0405f, 0.239f);
        }
    }

    /// <summary>
    /// Returns the same flag as GetIsAimIn.
    /// </summary>
    public bool GetIsZoomTarget()
    {
        return mbIsAimIn;
    }
    public void SetTargetAimButton(GameObject pAimTarget, GameObject pTargetPoint, GameObject pTargetSlider)
    {
        _TargetPoint = pTargetPoint;
        _TargetAim = pAimTarget;
        _TargetSlider = pTargetSlider;
    }

    public void SetGuiCamera(Camera pGuiCamera)
    {
        _GUICamera = pGuiCamera;
    }

    public bool GetIsAimIn()
    {
        return mbIsAimIn;
    }

    public void SetAnimation(ePlayerAni pAniState)
    {
        switch (pAniState)
        {
            case ePlayerAni.Idele:
                _IsReloadGun = false;
                IsReloadActive = false;
                break;
            case ePlayerAni.Reload:
                _IsReloadGun = true;

                // The clip name must exist on the selected gun's Animation component, because the
                // next line reads its length.
                _PlayerAnimation.CrossFade("Bolt");

                // The callback waits for the clip length plus 0.2 s, so a 1.0 s bolt clears the
                // reload flags after 1.2 s.
                Invoke("ReloadAnimationCompletes", _PlayerAnimation["Bolt"].length + 0.2f);

                _Handler._SoundHandler.SetSfx("GunReload");

                break;
            case ePlayerAni.shoot:

                // A shot requested while the previous one is still unresolved is dropped without
                // any effect.
                if(!IsReloadActive)
                {
                    // Samples the zoom slider at the moment of firing. The GUISlider is expected
                    // on the slider's second child.
                    mfCurrentFOV = _TargetSlider.transform.GetChild(1).GetComponent<GUISlider>().GetViewPortValue();

                    // Counting the shot also casts the bullet ray in ShootHandler, so hit handling
                    // runs before the shoot clip starts.
                    _Handler._ShootHandler.SetShootCount(1);

                    _IsReloadGun = true;
                    IsReloadActive = true;


                    _PlayerAnimation.CrossFade("Shoot");

                    // Uses a fixed 0.5 s delay rather than the clip length.
                    Invoke("OnShootAnimationComplete", 0.5f);
                }
                break;
            default:
                Debug.Log("Animation name is wrong");
                break;
        }
    }

    private void OnShootAnimationComplete()
    {
        // While the bullet animation plays, only IsReloadActive is cleared and _IsReloadGun stays
        // set. Otherwise an empty magazine starts a reload, and any bullets left return to idle,
        // which clears both flags.
        if (!_Handler._BulletAnimation.GetIsBulletAniActive())
        {
            if (LevelHandler._Instance._miCurrentBullet == 0)
            {
                LoadBullet();
            }
            else
            {
                SetAnimation(ePlayerAni.Idele);
            }
        }
        else
        {
            IsReloadActive = false;
        }
    }

    private void ReloadAnimationCompletes()
    {
        _IsReloadGun = false;
        IsReloadActive = false;

        // On game over the controls are reset and the pending reload is dropped, so the aim is not
        // restored.
        if(_Handler._EventHandler._IsGameOver)
        {
            _Handler._PlayerControl.Reset();
            IsReload = false;
        }
        if (IsReload)
        {
            // 0.05 is the same threshold PlayerControl uses for fully zoomed out. At or below it
            // the not-aimed state is requested, which does nothing if already out. Above it the
            // aim is toggled back in and GUIGamePlay re-aims the camera.
            if (_TargetSlider.transform.GetChild(1).GetComponent<GUISlider>().GetViewPortValue() <= 0.05f)
            {
                SetAimSettlePos(true, false, false);
            }
            else
            {
                SetAimSettlePos(true, true, true);
                GUIGamePlay.instance.SetCameraAim();
            }


            IsReload = false;
        }

    }

    public void LoadBullet()
    {
        IsReload = true;
        // When scoped, the reload waits: the toggle zooms out first, and Update starts the bolt
        // once the slide finishes. When not scoped, the bolt plays at once.
        if (mbIsAimIn)
        {
            SetAimSettlePos(true, true, true);
        }
        else
        {
            SetAnimation(ePlayerAni.Reload);
        }
    }

    public void SetAimSettlePos(bool pState, bool pIsAimIn, bool pToogleAim)
    {
        // Acts only when the requested state differs from the current one, or when pToogleAim
        // forces a flip. For example, with mbIsAimIn false, (true, true, false) sets it true, a
        // repeat of that call does nothing, and (true, any, true) flips it whatever pIsAimIn says.
        if (mbIsAimIn == !pIsAimIn || pToogleAim)
        {
            mbStartAimPos = pState;
            if (!pToogleAim)
            {
                mbIsAimIn = pIsAimIn;
            }
            else
            {
                mbIsAimIn = !mbIsAimIn;
            }

            _Handler._PlayerControl.SetAim(mbIsAimIn);

            mfAimTime = 0;

            // Zooming out restores the overlays, gun and normal field of view right away. Zooming
            // in waits for Update to finish the slide.
            if (!mbIsAimIn)
            {
                _TargetPoint.SetActive(true);
                _TargetAim.SetActive(false);
                _Gun.gameObject.SetActive(true);
                _SniperCamera.fieldOfView = mfNormalFOV;
            }
            _Handler._PlayerControl.SetAnimatioForCardBoardZoomInRelise(false);
            _Handler._SoundHandler.SetSfx("zoomLens");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mbStartAimPos)
        {
            // _AimAniSpeed is slide fractions per second, so a value of 2 completes the slide in
            // 0.5 s.
            mfAimTime += _AimAniSpeed * Time.deltaTime;

            if (mfAimTime >= 1f)
            {
                mfAimTime = 1f;
                mbStartAimPos = false;
                // Tutorial step 2 follows a zoom-in and step 3 follows a zoom-out.
                if (_Handler._GUITutorial != null) _Handler._GUITutorial.SetTutorial(mbIsAimIn ? 2 : 3);
                if (mbIsAimIn)
                {
                    _TargetAim.SetActive(true);
                    _TargetPoint.SetActive(false);
                    _Gun.gameObject.SetActive(false);
                    _SniperCamera.fieldOfView = mfFieldOfViewMax;
                    // The zoomed field of view comes from PlayerControl's slider value. Enabling
                    // zooming there lets later slider moves reach the camera directly.
                    _SniperCamera.fieldOfView = _Handler._PlayerControl.GetSniperFOV();
                    _Handler._PlayerControl.SetActiveZooming(true);
                    _Handler._PlayerControl.SetAnimatioForCardBoardZoomInRelise(true);
                }

                // This is where a reload deferred by LoadBullet actually starts.
                if (IsReload && LevelHandler._Instance._miCurrentBullet == 0)
                {
                    SetAnimation(ePlayerAni.Reload);
                }
            }

            // Lerps in the current direction. Because mfAimTime is clamped to 1, the final frame
            // lands exactly on the endpoint.
            if (mbIsAimIn)
            {
                _Gun.localPosition = linerMove(mvAimInitPos, mvAimTargetPos, mfAimTime);
            }
            else
            {
                _Gun.localPosition = linerMove(mvAimTargetPos, mvAimInitPos, mfAimTime);
            }
        }
    }



    void LateUpdate()
    {
        float pValue = _SniperCamera.fieldOfView;
    }

    public void SetScopeCheckStatus(bool pState)
    {
      
        if (pState)
        {
            // First check after 1 s, then every 0.5 s until CancelInvoke.
            InvokeRepeating("SetScope", 1, 0.5f);
        }
        else
        {
            CancelInvoke("SetScope");
        }
    }

    private void SetScope()
    {
        // Decides from the camera's field of view rather than mbIsAimIn. A value equal to the
        // normal one counts as unzoomed, so the scope overlay is hidden and the gun shown; any
        // other value hides the gun and point. The check is skipped during the bullet animation or
        // a reload.
        if (!_Handler._BulletAnimation.GetIsBulletAniActive())
        {
            if (IsReload || IsReloadActive)
            {
                return;
            }
            if (_SniperCamera.fieldOfView == mfNormalFOV)
            {
                if (_TargetAim.activeSelf)
                {
                    _Handler._PlayerControl.SetAim(false);

                    _Gun.localPosition = linerMove(mvAimTargetPos, mvAimInitPos, mfAimTime);
                    _TargetAim.SetActive(false);
                    _TargetPoint.SetActive(true);
                    _Gun.gameObject.SetActive(true);
                   

                }
            }
            else
            {
                if (!_TargetAim.activeSelf)
                {
                    _Handler._PlayerControl.SetAim(true);

                    _Gun.localPosition = linerMove(mvAimInitPos, mvAimTargetPos, mfAimTime);
                    _TargetAim.SetActive(true);
                }
                _TargetPoint.SetActive(false);
                _Gun.gameObject.SetActive(false);
                
            }
        }        
    }


    /// <summary>
    /// Unclamped linear interpolation: t = 0.5 between (0,0,0) and (0,0,1) gives (0,0,0.5).
    /// </summary>
    Vector3 linerMove(Vector3 pStart, Vector3 pEnd, float pTime)
    {
        return pStart + (pEnd - pStart) * pTime;
    }

    /// <summary>
    /// Clears only the reload flags. The aim state and the slide are left as they are.
    /// </summary>
    public void Reset()
    {
        _IsReloadGun = false;
        IsReload = false;
        IsReloadActive = false;
    }
}
