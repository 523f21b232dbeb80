/*
 * Base for a screen of UI items. Init points the canvas at a camera in screen-space-camera mode
 * and selects the first selectable. InitializeChildGUI registers this manager with every
 * descendant GUIItem. AnimateToState sends a state change to each direct child GUIItem and counts
 * the completion callbacks they report. When all have arrived, OnAnimationCallBack fires
 * ActionCompleteCallBack and then the action passed in. While idle and interactable, Update
 * watches the screen orientation and the Escape key. Subclasses override the empty virtual input
 * hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

[RequireComponent(typeof(CanvasGroup))]
public class GUIItemsManager : MonoBehaviour 
{
    /// <summary>
    /// Fired with no arguments when an AnimateToState run finishes, before the action given to that
    /// run.
    /// </summary>
    public delegate void ActionComplete();
    public ActionComplete	   ActionCompleteCallBack;

    public Selectable        _FirstSelectable;
    public int               _RenderingOrder;
    public bool              _OrientationLock = true;

    /* Hide in Inspector vars */
    [HideInInspector]
    public ScreenManager     _ScreenManager;

    private CanvasGroup		mCanvasGroup;
    /// <summary>
    /// Sum of the counts that children's AnimateToState calls return for the current run;
    /// completion fires once miCallBacks reaches it.
    /// </summary>
    protected int			miExpectedCallBacks;
    protected int			miCallBacks;
    protected bool			mbAnimating;
    protected Action		mActionCallBack;
    protected bool          mbInteractable = true;
    protected eGUIOrientation mGUIOrientation;
    protected eAnimatedStateType  meAnimationState;
    protected EventSystem   mEventSystem;
    
    /// <summary>
    /// Must run before SetEnable or AssignFirstSelected, which use the CanvasGroup and EventSystem
    /// stored here; a missing CanvasGroup is only logged.
    /// </summary>
    public void Init(EventSystem pSystem, Camera pCamera)
    {
		Canvas lCanvas = GetComponent<Canvas>();
  
        // GUI will be always created in EventSystem
        mEventSystem = pSystem;
        mCanvasGroup = GetComponent<CanvasGroup>();

        if(mCanvasGroup== null)
        {
            Debug.Log("Add Canvas Group Component");
        }

        if (lCanvas != null)
        {
			lCanvas.worldCamera   = pCamera;
			// Screen-space-camera mode makes the given camera render the canvas, with
			// _RenderingOrder as its sorting order against other canvases.
			lCanvas.renderMode   = RenderMode.ScreenSpaceCamera;
			lCanvas.sortingOrder = _RenderingOrder;
        }

        if (_FirstSelectable != null)
        {
            mEventSystem.SetSelectedGameObject(_FirstSelectable.gameObject); 
        }
    }

	public void AssignFirstSelected(GameObject pSelectableObj)
    {
        if (mEventSystem != null)
        {
            mEventSystem.SetSelectedGameObject(pSelectableObj);
        }
    }

    /// <summary>
    /// Initialize Child GUI Items
    /// Must be called in the child class Init
    /// </summary>
    public void InitializeChildGUI()
    {
		// Searches all descendants and this object, while the animation methods below look only at
		// direct children.
		GUIItem[] list = transform.GetComponentsInChildren<GUIItem>();
        Debug.Log("Child having GUI Item :  " + list.Length );
		for(int i=0;i<list.Length;i++)
		{
			list[i].SetGUIItemsManager(this);
		}
    }

    public void LoadAnimationStatetype(eAnimatedStateType pType)
    {
		for(int i=0;i<transform.childCount;i++)
		{
			GUIItem lTransform = transform.GetChild(i).GetComponent<GUIItem>();
			
			if(lTransform != null)
			{
				lTransform.LoadAnimationStateType(pType);
			}
		}
    }
    /// <summary>
    /// Example: three direct children returning 1, 0 and 2 expect 3 callbacks, and the action runs
    /// on the third; with no animating children the count is 0 and completion fires at once below.
    /// </summary>
    public void AnimateToState(eAnimatedStateType pType, Action pAction, bool pImmediate)
    {
        mActionCallBack = pAction;
        miExpectedCallBacks = 0;
        mbAnimating = true;

		for(int i=0;i<transform.childCount;i++)
		{
			GUIItem lTransform = transform.GetChild(i).GetComponent<GUIItem>();

			if(lTransform != null)
			{
				miExpectedCallBacks += lTransform.AnimateToState(pType, OnAnimationCallBack, pImmediate);
			}
		}

        // Reset after the loop: a child calls back later, from its GUIAnimator's Update, never
        // during the loop.
        miCallBacks = 0;
		
		if(miExpectedCallBacks == 0)
		{
			OnAnimationCallBack();		
		}
    }

    public void SetAnimationStateWithType(eAnimatedStateType pType)
    {
        meAnimationState = pType;

        for (int i = 0; i < transform.childCount; i++)
        {
            GUIItem lTransform = transform.GetChild(i).GetComponent<GUIItem>();

            if (lTransform != null)
            {
                lTransform.SetAnimationStateWithType(pType);
            }
        }
    }
    public void OnAnimationCallBack()
    {
        miCallBacks++;

        // mbAnimating is cleared before the callbacks, so Update resumes input handling and a
        // callback may start a new run.
        if (miCallBacks >= miExpectedCallBacks)
        {
            mbAnimating = false;

            if (ActionCompleteCallBack != null)
            {
                ActionCompleteCallBack();
            }

            /* Assigned in the GUI Screen Animation Call Back */
            if (mActionCallBack != null)
            {
                mActionCallBack();
            }
        }
    }

    public virtual void OnSelectedEvent(GUIItem pItem)
    {
        SoundHandler.instance.SetSfx("ButtonClick");
        if (_ScreenManager != null)
        {
            
        }
    }
    public virtual void OnInputFieldEvent(GUIItem pItem, string pText)
    {
        
        if (_ScreenManager != null)
        {
            Debug.Log("Input Field: " + pItem.name + " Text: "+ pText);
        }
    }

    public virtual void SetEnable(bool pEnable)
    {
        mbInteractable = pEnable;
        // mbInteractable also gates Update: while false, orientation checks and the Escape key are
        // skipped.
        mCanvasGroup.interactable = mbInteractable;
        Debug.Log(mCanvasGroup.name);

        if (pEnable && _FirstSelectable != null)
        {
            mEventSystem.SetSelectedGameObject(_FirstSelectable.gameObject);
        }
    }
    /// <summary>
    /// Uses the stored orientation without re-checking the screen.
    /// </summary>
    protected virtual void SetPreEntry()
    {
        if (mGUIOrientation == eGUIOrientation.Portrait)
        {
            SetAnimationStateWithType(eAnimatedStateType.PTPreEnter);
        }
        else
        {
            SetAnimationStateWithType(eAnimatedStateType.LSPreEnter);
        }
    }

    public virtual void BeginEntry(Action pAction)
    {
        // Checked first so the chosen state matches the current screen; if it changed,
        // CheckScreenOrientation starts an immediate run whose action and counters the call below
        // then replaces.
        CheckScreenOrientation();

        if (mGUIOrientation == eGUIOrientation.Portrait)
        {
            AnimateToState(eAnimatedStateType.PTPostEnter, pAction, false);
        }
        else
        {
            AnimateToState(eAnimatedStateType.LSPostEnter, pAction, false);
        }
    }

    public virtual void BeginExit(Action pAction)
    {
        CheckScreenOrientation();

        if (mGUIOrientation == eGUIOrientation.Portrait)
        {
            AnimateToState(eAnimatedStateType.PTPostExit, pAction, false);
        }
        else
        {
            AnimateToState(eAnimatedStateType.LSPostExit, pAction, false);
        }
    }
    void Update()
    {
        // While a run is in progress, orientation changes and the back key are ignored.
        if (mbAnimating == true)
        {
            return;
        }

        // No Input Event is Received
        if (mbInteractable == false)
        {
            return;
        }

        CheckScreenOrientation();

        // Back Key is Pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButtonPressed();
        }

    }

    /// <summary>
    /// Empty hook for subclasses; it runs only from Update while idle and interactable.
    /// </summary>
    public virtual void OnBackButtonPressed()
    {

    }

    void CheckScreenOrientation()
    {
        // A square screen counts as portrait: 1920x1080 switches to LandScape, while 1080x1080
        // switches or stays Portrait.
        if (mGUIOrientation == eGUIOrientation.Portrait)
        {
            if (Screen.width > Screen.height)
            {
                mGUIOrientation = eGUIOrientation.LandScape;
                ScreenOrientationChanged();
            }
        }
        else if( mGUIOrientation == eGUIOrientation.LandScape)
        {
            if (Screen.width <= Screen.height)
            {
                mGUIOrientation = eGUIOrientation.Portrait;
                ScreenOrientationChanged();
                Debug.Log("Change orientation to portrait"); 
            }
        }
    }

    /// <summary>
    /// Snaps children immediately to the post-enter state of the new orientation, with no
    /// completion action.
    /// </summary>
    protected virtual void ScreenOrientationChanged()
    {
        if (mGUIOrientation == eGUIOrientation.LandScape)
        {
            AnimateToState(eAnimatedStateType.LSPostEnter, null, true);
        }
        else if (mGUIOrientation == eGUIOrientation.Portrait)
        {
			AnimateToState(eAnimatedStateType.PTPostEnter, null, true);
        }
    }

	#region Input Event Callback's
		
	/// <summary>
	/// Empty input hooks called by UI elements such as GUISlider; subclasses override only the ones
	/// they need.
	/// </summary>
	public virtual void SetButtonClick(string pName)
	{

	}
    public virtual void SetButtonDown(string pName)
    {

    }

    public virtual void SetButtonUp(string pName)
    {

    }

    public virtual void SetButtonDrag(string pName, float pSlideValue, int pFingureId)
    {

    }

    public virtual void SetButtonDown(string pName, int pFingureId)
    {

    }

    public virtual void SetButtonHover(string pName)
	{

	}
	public virtual void OnEntry()
	{
		
	}
	public virtual void OnExit()
	{
		
	}
	#endregion //Input Event Callback's
}
