/*
 * Plays a delayed open or close transition on either the local scale or, with _ChangeAlpha, the
 * alpha of the material colour. Inisalization runs once, guarded by mbIsStartCalled. In scale mode
 * it captures the start scale and builds the end scale by replacing only the flagged axes with
 * _TransistScale; in alpha mode it takes the renderer's material and colour instead. SetScaleTrans
 * activates the object and sets the run flag and direction. For an open it also starts the delay
 * clock and snaps to the closed look, and Update then steps the timer once the delay has passed.
 */
using UnityEngine;

public class GUIScaleTransition : MonoBehaviour 
{
    [SerializeField]
    bool     _X;
    [SerializeField]
    bool     _Y;
    [SerializeField]
    bool     _Z;
    [SerializeField]
    Vector3  _TransistScale;
    [SerializeField]
    float    _Speed;
    [SerializeField]
    float    _DelayTime;

    float     mfMaxTime;
    float     mfTime;
    Vector3   mvStartScale;
    Vector3   mvEndScale;
    bool      pStartAni;
    bool      IsOpen;
    bool      mbIsStartCalled;

    [SerializeField]
    bool      _ChangeAlpha;
    Material _MatColor;
  
    Color     mcColor;
	void Awake () 
    {
        Inisalization();
	}

    void Inisalization()
    {
        if (!mbIsStartCalled)
        {
            if (_ChangeAlpha)
            {
                // Renderer.material gives this renderer its own material instance, so alpha
                // changes affect only this object.
                _MatColor = GetComponent<MeshRenderer>().material;
                mcColor = _MatColor.color;
            }
            else
            {
                mvStartScale = transform.localScale;
                mvEndScale = mvStartScale;

                if (_X)
                {
                    mvEndScale.x = _TransistScale.x;
                }
                if (_Y)
                {
                    mvEndScale.y = _TransistScale.y;
                }
                if (_Z)
                {
                    mvEndScale.z = _TransistScale.z;
                }
            }

            mbIsStartCalled = true;
        }
    }
    public void SetScaleTrans(bool pState, bool pOpen)
    {
        gameObject.SetActive(true);
        pStartAni = pState;
        IsOpen = pOpen;
        
        mfTime  = 0;

        if (IsOpen)
        {
            // Measured in real time since startup, so the delay runs even when Time.timeScale is
            // zero.
            mfMaxTime = Time.realtimeSinceStartup + _DelayTime;

            if (!mbIsStartCalled)
            {
                Inisalization();
            }
            // An open starts from fully transparent or from the transit scale, whatever the
            // previous look was.
            if (_ChangeAlpha)
            {
                mcColor.a = 0;
                _MatColor.color = mcColor;
            }
            else
                transform.localScale = mvEndScale;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (pStartAni)
        {
            // A close sets no new deadline; it starts once any pending open deadline has passed.
            if (Time.realtimeSinceStartup >= mfMaxTime)
            {
                // A fixed step per frame, not scaled by frame time: with _Speed 5 each frame adds
                // 0.1, so the transition takes 10 frames at any frame rate.
                mfTime += _Speed * 0.02f;

                if (mfTime >= 1)
                {
                    mfTime = 1;
                    pStartAni = false;
                }
                if (_ChangeAlpha)
                {
                    if (IsOpen)
                    {
                        mcColor.a = lerp(0, 1, mfTime);
                        _MatColor.color = mcColor;
                    }
                    else
                    {
                        mcColor.a = lerp(1, 0, mfTime);
                        _MatColor.color = mcColor; 
                    }

                }
                else
                {
                    // Open goes from the transit scale back to the captured scale; close goes from
                    // the captured scale to the transit scale.
                    if (IsOpen)
                    {
                        transform.localScale = lerp(mvEndScale, mvStartScale, mfTime);
                    }
                    else
                    {
                        transform.localScale = lerp(mvStartScale, mvEndScale, mfTime);
                    }
                }
            }
        }
	}

    Vector3 lerp(Vector3 pStart, Vector3 pEnd, float pTime)
    {
        return pStart + (pEnd - pStart) * pTime;
    }

    float lerp(float pStart, float pEnd, float pTime)
    {
        return pStart + (pEnd - pStart) * pTime;
    }
}
