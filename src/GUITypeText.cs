/*
 * Typewriter effect for a TextMesh. SetText restarts from an empty string, and every _Delay
 * seconds Update reveals one more character and plays a sound, stopping once the whole string is
 * shown.
 */
using UnityEngine;

public class GUITypeText : MonoBehaviour 
{
    public delegate void ReciverCall();

    [SerializeField]
    float _Delay;

    [SerializeField]
    SoundHandler _SoundHandler;

    string miTotalText;
    string msText;
	ReciverCall CallBack;

    TextMesh mtTextMesh;
    bool mbIsActive;
	float mfTime;
    int miIndex;
	
    void Awake()
    {
        mtTextMesh = GetComponent<TextMesh>();
    }

    public void SetText(string pText)
    {
        miIndex = 0;
        miTotalText = pText;
        mbIsActive = true;
        mfTime = Time.time + _Delay;
        msText = miTotalText.Substring(0, miIndex);
        // Fetched again here in case SetText runs before Awake, as on an object that has not yet
        // been active.
        if (mtTextMesh == null)
        {
            mtTextMesh = GetComponent<TextMesh>();
        }
        mtTextMesh.text = msText;
    }

    void Update()
    {
        if (mbIsActive)
        {
            if (Time.time >= mfTime)
            {
                miIndex++;
                // For an empty string the first tick clamps the index to 0 and stops after one
                // sound.
                if (miIndex >= miTotalText.Length)
                {
                    miIndex = miTotalText.Length;
                    mbIsActive = false;
                }
                _SoundHandler.SetSfx("May 14 sniper -Text 5");
                msText = miTotalText.Substring(0, miIndex);
                mtTextMesh.text = msText;

                // Scheduled from the current time, so a slow frame pushes later letters back
                // instead of catching up.
                mfTime = Time.time + _Delay;
            }
        }

    }
}
