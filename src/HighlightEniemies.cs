/*
 * Temporarily recolours shared materials to pick out characters from the scene. SetHighlight(true)
 * swaps environment and character shaders and colours and records an end time. Update switches
 * them back once _TimeDelay seconds have passed.
 */
using UnityEngine;

public class HighlightEniemies :MonoBehaviour
{
    [SerializeField]
    Color _EnveriomentColour;
    [SerializeField]
    Color _PlayerColour;
    [SerializeField]
    Color _ResetColor;
    public Material[] _EnveriomentTarnsp;
    public Material[] _Enverioment;
    public Material[] _Characters;
    public float _TimeDelay;
    float mfTimeMax;
    bool mbIsActive;
    Shader MobileShader;
    Shader Diffuse;
    Shader TranspShader;
    Shader PlayerShader;
    
	// Use this for initialization
	void Start ()
    {
	    MobileShader = Shader.Find("Mobile/Diffuse");
        Diffuse = Shader.Find("Diffuse");
        PlayerShader = Shader.Find("Custom/Highlight");
        // Applies the normal shaders at startup so materials begin unhighlighted.
        SetHighlight(false);
	}
	
	public void SetHighlight(bool pState)
    {
       mbIsActive = pState;
        if(mbIsActive)
        {
            // E.g. at time 12 with a delay of 3, the highlight ends on the first frame at or after
            // 15.
            mfTimeMax = Time.time +_TimeDelay;

            for(int i = 0; i < _Enverioment.Length; i++)
            {
                _Enverioment[i].shader = Diffuse;
                _Enverioment[i].color = _EnveriomentColour;
            }

            for (int i = 0; i < _Characters.Length; i++)
            {
                _Characters[i].shader = PlayerShader;
                _Characters[i].color = _PlayerColour;
            }

            for (int i = 0; i < _EnveriomentTarnsp.Length; i++)
            {
                 _EnveriomentTarnsp[i].color = _EnveriomentColour;
            }
        }
        else
        {
            for (int i = 0; i < _Enverioment.Length; i++)
            {
                _Enverioment[i].shader = MobileShader;
            }
            // Transparent materials keep their shader and only get their colour reset.
            for (int i = 0; i < _EnveriomentTarnsp.Length; i++)
            {
                _EnveriomentTarnsp[i].color = _ResetColor;
            }
            // Character colours are left as set; only the shader is switched back.
            for (int i = 0; i < _Characters.Length; i++)
            {
                _Characters[i].shader = MobileShader;
            }
        }
    }

    void Update()
    {
        if(mbIsActive)
        {
            if(Time.time >= mfTimeMax)
            {
                mbIsActive = false;
                SetHighlight(mbIsActive);
            }
        }
    }
}
