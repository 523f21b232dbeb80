/*
 * Refills an energy counter stored in PlayerPrefs, one point every five minutes up to 5, and shows
 * the time left until the next point. The refill time is saved as a string under EnergyTime and
 * parsed back each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class InGameTimeHandler : MonoBehaviour
{
    public static InGameTimeHandler instance;
    public Text _MinutesText;
    public Text _SecondsText;
    public string Timer;
    float mTime = 5;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.HasKey("Energy"))
        {
            if (PlayerPrefs.GetInt("Energy") < 5)
            {
                if (DateTime.Now <= getEnergyTime())
                {
                    DateTime EnergyTime = getEnergyTime();
                    if (_MinutesText.transform.parent.gameObject.activeSelf)
                    {
                        // The difference is negative while waiting, so both parts are negated;
                        // with 3 minutes 20 seconds left, Minutes is -3 and Seconds -20, shown as
                        // 3 and 20.
                        _MinutesText.text = (-DateTime.Now.Subtract(EnergyTime).Minutes).ToString("D1");
                        _MinutesText.transform.GetChild(0).GetComponent<Text>().text = "m";
                        _SecondsText.text = -DateTime.Now.Subtract(EnergyTime).Seconds + string.Empty;
                        _SecondsText.transform.GetChild(0).GetComponent<Text>().text = "s";
                    }
                }
                else if (DateTime.Now > getEnergyTime() && PlayerPrefs.GetInt("Energy") < 5)
                {
                    // One energy point is added per elapsed five-minute period, and open energy
                    // screens are refreshed; the next refill time is five minutes after this one, so
                    // periods that passed while away each add theirs in the frames that follow.
                    PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);


                    if (Application.loadedLevelName == "LevelSelection")
                    {
                        GuiLevelSelectionCanvas.instance.CheckEnergyPage();
                    }
                    if (GUIGameOver.instance != null && GUIGameOver.instance.CheckEnabledState())
                    {
                        GUIGameOver.instance.CheckEnergyPage();
                    }
                    if (GUIPause.instance != null && GUIPause.instance.CheckEnabledState())
                    {
                        GUIPause.instance.CheckEnergyPage();
                    }

                    // The next refill is counted from the previous refill time, not from now.
                    PlayerPrefs.SetString("EnergyTime", getEnergyTime().AddMinutes(5).ToString());
                }
            }
            else
            {
                // At 5 or more energy, the refill time is pushed five minutes past now every
                // frame, so counting starts fresh when energy drops.
                setEnergyTime();

                _MinutesText.text = string.Empty;
                _MinutesText.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                _SecondsText.text = string.Empty;
                _SecondsText.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            }

        }
        else
        {
            // Without an Energy key only the refill time is kept current; no energy is added.
            setEnergyTime();
        }
    }

    void setEnergyTime()
    {
        PlayerPrefs.SetString("EnergyTime", DateTime.Now.AddMinutes(5).ToString());
    }

    DateTime getEnergyTime()
    {
        // Parsed with the current culture, matching how ToString wrote it.
        return DateTime.Parse(PlayerPrefs.GetString("EnergyTime"));
    }
}
