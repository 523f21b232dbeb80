/*
 * Runs a training flow whose progress is stored in PlayerPrefs. Awake reads the saved segment,
 * hides every segment's objects, shows only the current segment's objects and sets its kill
 * target. Start plays that segment's radio line, then a reply 2.5 seconds later. SetKill adds
 * kills; once they reach the target it saves the next segment index, turns training off when that
 * index reaches miMaximumTraining, and reloads InitCommando after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ComandoTraining : MonoBehaviour
{
    public GameHandler _Handler;
    public bool _IsTutorialOn;

    #region 

    private int miNumOfKills;
    private int miTotalNumOfKills;

    private int miTutorialSegment;
    private int miMaximumTraining = 2;

    [System.Serializable]
    public class TutorialSegement
    {
        public GameObject[] _Objects;
    }
    public TutorialSegement[] _SegementObjects;

    #endregion

    #region

    void Awake()
    {
        // An absent key reads as 0, so training stays on until SetKill stores 1.
        _IsTutorialOn = (PlayerPrefs.GetInt("IsTrainingOn") == 0);

        // Used as an index into _SegementObjects, so it must be below that array's length.
        miTutorialSegment = (PlayerPrefs.GetInt("TutorialSegements"));

        for (int a = 0; a < _SegementObjects.Length; a++)
        {
            for (int b = 0; b<_SegementObjects[a]._Objects.Length; b++)
            {
                _SegementObjects[a]._Objects[b].SetActive(false);
            }
        }

        SetObjectActive(miTutorialSegment);

        // Segments other than 0 and 1 keep a target of 0, so the first SetKill call completes
        // them.
        switch (miTutorialSegment)
        {
            case 0:
                miTotalNumOfKills = 1;
                break;

            case 1:

                miTotalNumOfKills = 3;

                break;
        }
    }
    #endregion

    void SoliderDelay()
    {
        _Handler._SoundHandler.SetSfx("Sniper radio commands-Roger that");
    }

    void Start()
    {
        switch (miTutorialSegment)
        {
            case 0:

                _Handler._SoundHandler.SetSfx("Sniper radio commands-Find the guy and take him out");

                Invoke("SoliderDelay", 2.5f);

                break;

            case 1:

                _Handler._SoundHandler.SetSfx("Sniper radio commands-Clear the area");

                Invoke("SoliderDelay", 2.5f);

                break;
        }
    }

    void SetObjectActive(int pSegement)
    {
        for(int a = 0; a < _SegementObjects[pSegement]._Objects.Length; a++)
        {
            _SegementObjects[pSegement]._Objects[a].SetActive(true);
        }
    }

    public void SetKill(int pNumKill)
    {
        miNumOfKills += pNumKill;
        Debug.Log(miNumOfKills + " : " + miTotalNumOfKills);
        if (miNumOfKills >= miTotalNumOfKills)
        {
            _Handler._SoundHandler.SetSfx("Sniper radio commands-Nice shot mission accomplished");

            // Saved before the reload so the next Awake starts the next segment: finishing segment
            // 1 stores 2, and 2 >= 2 turns training off.
            PlayerPrefs.SetInt("TutorialSegements", (miTutorialSegment + 1));

            if ((miTutorialSegment + 1) >= miMaximumTraining)
            {
                PlayerPrefs.SetInt("IsTrainingOn", 1);
            }

            // Later calls that still meet the target repeat the sound, the save and this delayed
            // reload.
            Invoke("SetTutorial", 3);
        }
    }

    void SetTutorial()
    {
      SceneManager.LoadScene("InitCommando");
    }
}
