/*
 * Pulses the alpha of this object's Image while the component is enabled: each frame a time value
 * advances by deltaTime times _Speed, and the alpha becomes the starting alpha plus _Curve
 * evaluated at that time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBGGlowEffect : MonoBehaviour
{
    [SerializeField]
    private float _Speed;

    [SerializeField]
    private AnimationCurve _Curve;
    private Image CurrentImage;
    private Color Imagecolor;
    private Color InitialColor;

    private float mfTime = 0.0f;
    private bool mIsStartGlow;

    private void Awake()
    {
        mIsStartGlow = true;

        CurrentImage = GetComponent<Image>();
        Imagecolor = CurrentImage.color;
        InitialColor = Imagecolor;
    }

    // Update is called once per frame
    void Update()
    {
        if (mIsStartGlow)
        {
            // The time value is not reset when the component is enabled again, so the pulse
            // resumes mid-curve.
            mfTime += Time.deltaTime * _Speed;
            Imagecolor.a = InitialColor.a + (1.0f) * _Curve.Evaluate(mfTime);
            GetComponent<Image>().color = Imagecolor;
        }
    }

    private void OnEnable()
    {
        mIsStartGlow = true;
    }

    private void OnDisable()
    {
        mIsStartGlow = false;
    }
}
