/*
 * Makes a Light flicker in bursts. The first burst comes after 5 seconds, then a new one every
 * 6–10 seconds, each lasting 1–3 seconds. During a burst the intensity follows the curve at
 * Time.time times _Speed, and it snaps back to _MaxIntensity when the burst ends.
 */
using UnityEngine;

public class GUIlightBlink : MonoBehaviour 
{
    [SerializeField]
    float _MinIntensity;
    [SerializeField]
    float _MaxIntensity;
    [SerializeField]
    AnimationCurve _Curve;
    [SerializeField]
    float _Speed;

    Light _light;

    float mfDelayTimeStopBlink;
    bool pStartBlink;
    bool pBlinkNormal;
    float mfMaxTime = 5;
    float mfDelayTime = 5;
	// Use this for initialization
	void Start () 
    {
        _light = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.time > mfDelayTime)
        {
            mfDelayTime = Time.time + Random.Range(6f, 10f);
            mfDelayTimeStopBlink = Time.time + Random.Range(1f, 3f);
            pStartBlink = true;

            // The integer Range excludes 5, so 3 or 4 out of 0–4 means two bursts in five use a
            // steady speed of 1.5; otherwise the speed is drawn again each frame from 1 to 19.
            pBlinkNormal = Random.Range(0, 5) > 2 ? true : false;
            if (pBlinkNormal)
            {
                _Speed = 1.5f;
            }
        }

        if (pStartBlink)
        {
            // The curve value scales _MaxIntensity and adds _MinIntensity, so a curve value of 1
            // gives Min plus Max.
            _light.intensity = _MinIntensity + _Curve.Evaluate(Time.time * _Speed) * _MaxIntensity;
            
            if(!pBlinkNormal)
            {
                _Speed = Random.Range(1, 20);
            }

            if (Time.time >= mfDelayTimeStopBlink)
            {
                pStartBlink = false;
                _light.intensity = _MaxIntensity;
            }
        }
	}
}
