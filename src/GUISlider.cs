/*
 * Touch-driven slider knob that reports to a GUIItemsManager. A touch that begins on this object
 * claims the slider for that finger, shows the selected sprite and sends both SetButtonDown
 * overloads. The raycast from the GUI camera must hit a collider with this object's name. Moves of
 * the owning finger map the touch into the parent's local space on one axis and clamp it between
 * MinLocalPos and MaxLocalPos. The result goes out through SetButtonDrag as a 0–1 value, and an
 * end or cancel releases the knob. SetSlideLocalPos does the reverse, placing the knob from a 0–1
 * value.
 */
using UnityEngine;

public class GUISlider : MonoBehaviour 
{
    /// <summary>
    /// Overwritten by each slider's Start, so with several sliders it holds whichever started last.
    /// </summary>
    public static GUISlider instance;
    [SerializeField]
    Camera GuiCamera;

    public GUIItemsManager _GUIItemsManager;

    SpriteRenderer _SpriteRenderer;

    enum SlideDirection : int
    {
        horizontal = 0,
        Vertical = 1,
    }

    [SerializeField]
    Sprite _Normal;
    [SerializeField]
    Sprite _Selected;
    [SerializeField]
    SlideDirection SelectDirForSlide;
    [SerializeField]
    float MinLocalPos;
    [SerializeField]
    float MaxLocalPos = 1f;

    public bool mbIsButtonDown;
    bool mbIsButtonOver;

    float mfMinMaxDiff;

    Vector3 mvLocalPosition;
    [SerializeField]
    GameHandler _Handler;

    [SerializeField]
    float tViewportValue;

    /// <summary>
    /// -1 means no finger owns the slider; only the owning fingerId can drag or release it.
    /// </summary>
    int miFingerID = -1;
    void Awake()
    {
        _SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        instance = this;
        if (GuiCamera == null)
        {
            // Fallback lookups by scene object name, used when the fields are not assigned in the
            // Inspector.
            GuiCamera = GameObject.Find("00 GUICamera").GetComponent<Camera>();
        }
        if (_Handler == null)
        {
            _Handler = GameObject.Find("00 Handler").GetComponent<GameHandler>();
        }
        mvLocalPosition = transform.localPosition;

        // Reciprocal of the range, cached so the drag value is one multiplication: with Min 0 and
        // Max 2 it is 0.5, so a knob at 1.5 gives 0.75.
        mfMinMaxDiff = 1f / (MaxLocalPos - MinLocalPos);
    }

    public float GetViewPortValue()
    {
        return this.tViewportValue;
    }
    // Update is called once per frame
    void Update()
    {
        // No input is handled after game over, or once every enemy of the level is dead; the enemy
        // check returns from the whole touch loop.
        if (LevelHandler._Instance.isFromGameOver)
            return;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if(_Handler._EventHandler.miEnemiesDeadCount == _Handler._EventHandler.miTotalEnimesLevel)
            {
                return;
            }

            switch (Input.GetTouch(i).phase)
            {
                case TouchPhase.Began:
                    {
                        if (mbIsButtonDown == false)
                        {
                            RaycastHit hit;
                            // Uses 3D physics, so the knob needs a 3D collider, and the first hit
                            // must carry this object's name.
                            if (Physics.Raycast(GuiCamera.ScreenPointToRay(Input.GetTouch(i).position), out hit))
                            {
                                if (hit.collider.name == gameObject.name)
                                {
                                    Debug.Log("hit.collider.name__"+hit.collider.name);
                                    mbIsButtonDown = true;
                                    
                                    miFingerID = Input.GetTouch(i).fingerId;
                                    _GUIItemsManager.SetButtonDown(gameObject.name);
                                    _GUIItemsManager.SetButtonDown(gameObject.name, miFingerID);
                                    _SpriteRenderer.sprite = _Selected;
                                }
                            }
                        }
                        break;
                    }
                case TouchPhase.Moved:
                    if (mbIsButtonDown)
                    {
                        if (miFingerID == Input.GetTouch(i).fingerId)
                        {
                            if (SelectDirForSlide == SlideDirection.horizontal)
                            {
                                // Screen point to world through the GUI camera, then into the
                                // parent's local space; only the chosen axis is replaced and the
                                // other keeps its start value.
                                mvLocalPosition.x = transform.parent.transform.InverseTransformPoint(GuiCamera.ScreenToWorldPoint(Input.GetTouch(i).position)).x;
                                Debug.Log( mvLocalPosition.x);
                                mvLocalPosition.x = CheckBoundary(mvLocalPosition.x);
                                // Example with Min 0 and Max 2: a touch at 2.6 clamps to 2 and
                                // gives 1, and one at -0.3 clamps to 0 and gives 0.
                                tViewportValue = (mvLocalPosition.x - MinLocalPos) * mfMinMaxDiff;
                            }
                            else
                            {
                                mvLocalPosition.y = transform.parent.transform.InverseTransformPoint(GuiCamera.ScreenToWorldPoint(Input.GetTouch(i).position)).y;
                                mvLocalPosition.y = CheckBoundary(mvLocalPosition.y);
                                tViewportValue = (mvLocalPosition.y - MinLocalPos)*mfMinMaxDiff;
                            }

                            transform.localPosition = mvLocalPosition;
                            _GUIItemsManager.SetButtonDrag(gameObject.name, tViewportValue, miFingerID);
                        }
                    }
                    break;
                case TouchPhase.Canceled:
                // Canceled is handled like Ended, so a lost touch still releases the knob and
                // restores the normal sprite.
                case TouchPhase.Ended:
                    if (mbIsButtonDown)
                    {
                        if (miFingerID == Input.GetTouch(i).fingerId)
                        {
                            _SpriteRenderer.sprite = _Normal;
                            mbIsButtonDown = false;
                            miFingerID = -1;
                            _GUIItemsManager.SetButtonUp(gameObject.name);
                        }
                    }
                    break;
            }
        }
    }

    float CheckBoundary(float pValue)
    {
        if (pValue < MinLocalPos)
        {
            pValue = MinLocalPos;
        }

        if (pValue > MaxLocalPos)
        {
            pValue = MaxLocalPos;
        }

        return pValue;
    }

    public void SetSlideLocalPos(float pViewportValue)
    {
        tViewportValue = pViewportValue;
        // Inverse of the drag mapping: 0.5 with Min 0 and Max 2 places the knob at 1; values
        // outside 0–1 put it beyond the bounds.
        float lfValue = MinLocalPos + (MaxLocalPos - MinLocalPos) * pViewportValue;
        if (SelectDirForSlide == SlideDirection.horizontal)
        {
            mvLocalPosition.x = lfValue;
        }
        else
        {
            mvLocalPosition.y = lfValue;
        }
        transform.localPosition = mvLocalPosition;
    }
}
