/*
 * Scales the object by an animation curve over time, as a multiple of the scale captured at Start.
 */
using UnityEngine;

public class GUIScaleAnimation : MonoBehaviour 
{
    [SerializeField]
    private AnimationCurve _Curve;
    [SerializeField]
    private float _Speed;

    Vector3 mvInitScale;
    float mfTime;
    void Start()
    {
        mvInitScale = transform.localScale;
    }
	// Update is called once per frame
	void Update () 
    {
        // Time advances only while the parent object itself is active.
        if (transform.parent.gameObject.activeSelf)
        {
            mfTime += Time.deltaTime * _Speed;
            transform.localScale = mvInitScale * _Curve.Evaluate(mfTime);
        }
    }
}
