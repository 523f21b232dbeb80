/*
 * Step-by-step tutorial screen whose steps must arrive in order. SetTutorial accepts only the step
 * after the current one and hides all instruction objects. Two seconds later, DelayTutorial shows
 * that step through SetActiveTutorial and shows the background and text again. DelayForNext sets
 * the instruction text for steps 1 to 5 and turns on extra objects at steps 3 and 4. It then opens
 * the scale transition at index 0 and at the step's own index, and enables only the matching
 * instruction object. Step 5 loads scene 1 after half a second, while OnEntry and OnExit open or
 * close every transition.
 */
using UnityEngine;

public class GUITutorial : GUIItemsManager
{
    [SerializeField]
    TextMesh _InstructionText;
    [SerializeField]
    GameObject[] _Instruction;
    [SerializeField]
    GameObject _Enemy;
    [SerializeField]
    GameObject _Bg;
    [SerializeField]
    GameObject _InsText;

    [HideInInspector]
    public bool _IsTutorialOn;

    public GameObject _TargetAim;
    public GameObject _TargetPoint;
    public GameObject _Slider;

    public GameObject EnemyArrow;

    [SerializeField]
    GUIScaleTransition[] _GUIScaleTransition;

    GUIScaleTransition _PreviousTransition;

    [SerializeField]
    Transform _GUICamera;
    int miInsNo;

    bool mbActiveOnInsFive;

    int miLoadIns;

    bool mbStartPause;
    void Start()
    {
        _ScreenManager._Handler._PlayerAnimation.SetTargetAimButton(_TargetAim, _TargetPoint, _Slider);
        // Starts step 1, which moves miInsNo from 0 to 1.
        SetTutorial(1);
    }

    void OnEnable()
    {
        _GUICamera.eulerAngles = Vector3.zero;
    }
    public void SetTutorial(int pInstruction)
    {
        Debug.Log(pInstruction);
        // mbActiveOnInsFive, set at step 4, lets later calls through this check even when the
        // object is not active.
        if (gameObject.activeSelf || mbActiveOnInsFive)
        {
            Debug.Log("Inside : " + pInstruction);
            _IsTutorialOn = true;
            // Duplicate and skipped steps are ignored: with miInsNo 2 only 3 is accepted, and a
            // second call with 3 sees miInsNo already 3 and is dropped.
            if (pInstruction == miInsNo + 1)
            {
                for (int i = 0; i < _Instruction.Length; i++)
                {
                    _Instruction[i].SetActive(false);
                }

                // Step 1 keeps the background and text visible during the delay; later steps hide
                // them until DelayTutorial runs.
                if (pInstruction != 1)
                {
                    _Bg.SetActive(false);
                    _InsText.SetActive(false);
                }
                miInsNo = pInstruction;
                Invoke("DelayTutorial", 2f);
            }
        }

    }

    void DelayTutorial()
    {
        Debug.Log("Active : " + miInsNo);
        SetActiveTutorial(miInsNo);
        _Bg.SetActive(true);
        _InsText.SetActive(true);
    }
    public override void SetButtonClick(string pName)
    {
        switch (pName)
        {
            case "AimTarget":
                {
                    break;
                }
            case "Shoot":
                {
                    break;
                }
        }
    }

    public void SetActiveTutorial(int pInstruction)
    {
        miLoadIns = pInstruction;
        // Invoke takes no arguments, so the step travels through miLoadIns, and a zero delay
        // defers the work instead of running it inline.
        Invoke("DelayForNext", 0);
    }
    void DelayForNext()
    {
        int liIndex = miLoadIns;
        switch (liIndex)
        {
            case 1:
                _InstructionText.text = "Click \nTo Zoom-In";
                break;
            case 2:
                _InstructionText.text = "Look Down \nOr \nMove Fast To \nZoom-Out";
                break;
            case 3:
                _InstructionText.text = "Aim for Target\nClick To \nShoot Enemy";
                _Enemy.SetActive(true);
                EnemyArrow.SetActive(true);
                break;
            case 4:
                _InstructionText.text = "Turn To Pause";
                mbStartPause = true;
                mbActiveOnInsFive = true;
                break;
            case 5:
                _InstructionText.text = "Toturial \nCompleted";
                Invoke("OnCompleteTutorial", 0.5f);
                break;
        }

        // Index 0 opens for every step, and the step's own index also opens when the array is long
        // enough: step 3 with 4 transitions opens 0 and 3.
        _GUIScaleTransition[0].SetScaleTrans(true, true);

        if (liIndex < _GUIScaleTransition.Length)
        {
            _GUIScaleTransition[liIndex].SetScaleTrans(true, true);
            _PreviousTransition = _GUIScaleTransition[liIndex];
        }

        for (int j = 0; j < _Instruction.Length; j++)
        {
            // Instruction objects are 0-based, so step 3 shows _Instruction[2].
            if (j == liIndex - 1)
            {
                _Instruction[j].SetActive(true);
            }
            else
            {
                _Instruction[j].SetActive(false);
            }
        }
    }

    void OnCompleteTutorial()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);

    }

    public override void OnEntry()
    {
        for (int i = 0; i < _GUIScaleTransition.Length; i++)
        {
            _GUIScaleTransition[i].SetScaleTrans(true, true);
        }
    }

    public override void OnExit()
    {
        for (int i = 0; i < _GUIScaleTransition.Length; i++)
        {
            _GUIScaleTransition[i].SetScaleTrans(true, false);
        }
    }
}
