using UnityEngine;

//keep ALL settings manager code in this object...
//easier to make changes and should only need to run once
//when funcionality needed. That's the goal any way...


public class SettingsManager : MonoBehaviour {

    string playerName;
    int controlStyle;
    bool musicOn;
    bool sfxOn;
    GameLogicScript gLS;

    // Use this for initialization
    void Start () {

        
        gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
	
	}

    void OnApplicationPause()
    {
        UpdateCurrentSettings();
        UpdateSavedSettings();
    }

    public void UpdateCurrentSettings(){

        if (gLS.MusicEnabled == true)
        {
            musicOn = true;
        }
        else
        {
            musicOn = false;
        }

        if (gLS.SFXEnabled == true)
        {
            sfxOn = true;
        }
        else
        {
            sfxOn = false;
        }

    }

    public void UpdateSavedSettings()
    {

        PlayerPrefs.SetInt("dataEntered", 1);
        PlayerPrefs.SetInt("controlStyle", controlStyle);

        if (musicOn == true)
        {
            PlayerPrefs.SetInt("musicOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("musicOn", 0);
        }

        if (sfxOn == true)
        {
            PlayerPrefs.SetInt("sfxOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sfxOn", 0);
        }

    }
	
}
