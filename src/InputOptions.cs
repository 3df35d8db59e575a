/*
 * Applies and remembers the player's control choices: steering mode, gear mode and an intensity
 * slider, all kept in PlayerPrefs and pushed into RCC_Settings. INPUT 1 is the steering wheel, 2
 * is tilt, and any other value means on-screen buttons; InputSet marks that a choice was made, so
 * Start can skip the controls panel. StartGameNow is the step that actually turns the chosen
 * steering source on, called by GameManager when a mission begins and by Cancel after the panel
 * was opened from pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class InputOptions : MonoBehaviour
{
    public UISlider SL;
    public UIToggle UseG;
    /// <summary>
    /// Set only by OpenInputControls, so Cancel knows whether to resume a paused game.
    /// </summary>
    bool fromPause;
    public GameObject HUD;
    public GameObject[] Navigators;
    public GameObject SteeringWheel,Gear,NoGear,RaceBtn,BrakeBtn;
    public GameObject Controls,Challenges;
    public GameObject[] Offs;
    public GameManager GM;
    public GameTimer GT;
    // Start is called before the first frame update
    void Start()
    {
        SL.value = PlayerPrefs.GetFloat("Intensity", 1);
        if (PlayerPrefs.GetInt("InputSet", 0) == 1)
        {
            HUD.SetActive(true);
            Controls.SetActive(false);
            // Gear 1 means manual shifting: automatic gears off and the brake button shown; 0 is
            // the reverse.
            if (PlayerPrefs.GetInt("Gear", 1) == 1)
            {
                UseG.value = true;
                RCC_Settings.Instance.useAutomaticGear = false;
                BrakeBtn.SetActive(true);
            }
            else {
                UseG.value = false;
                RCC_Settings.Instance.useAutomaticGear = true;
                BrakeBtn.SetActive(false);
            }
        }
        else {
            Controls.SetActive(true);
        }
        // Both steering sources start off; StartGameNow enables the chosen one once a mission
        // begins.
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChangeIntensity() {
        // The value is only stored; nothing here passes it to RCC_Settings.
        PlayerPrefs.SetFloat("Intensity", SL.value);
    }
    public void ChangeGearOption() {
        if (UseG.value)
        {
            PlayerPrefs.SetInt("Gear", 1);
            RCC_Settings.Instance.useAutomaticGear = false;
            BrakeBtn.SetActive(true);
        }
        else {
            RCC_Settings.Instance.useAutomaticGear = true;
            BrakeBtn.SetActive(false);
            PlayerPrefs.SetInt("Gear", 0);
        }
    }
    public void O()
    {
        // O stores Challenge 0 without touching enemies, while Challenges_Solo stores 1 and hides
        // them.
        PlayerPrefs.SetInt("Challenge", 0);
        Challenges.SetActive(false);
        Controls.SetActive(true);
    }
    public void OpenInputControls()
    {
        fromPause = true;
        // GameManager hides the HUD and sets Paused while the panel is open.
        GM.EnableDisable(false);
        Controls.SetActive(true);
    }
    public void Challenges_Solo() {
        PlayerPrefs.SetInt("Challenge", 1);
       
        GM.HideEnemies();
        Challenges.SetActive(false);
        Controls.SetActive(true);
    }
    public void InputOption_steer() {
        PlayerPrefs.SetInt("INPUT", 1);
        PlayerPrefs.SetInt("InputSet", 1);
        // Offs marks the chosen mode: index 0 for wheel, 1 for tilt, 2 for buttons, matching INPUT
        // values 1, 2 and 3.
        Offs[0].SetActive(true);
        Offs[1].SetActive(false);
        Offs[2].SetActive(false);
        // HUD element 9 sits at x 321.3 in wheel and button modes and at -490 in tilt mode,
        // keeping its y.
        GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1);
    }
    public void InputOption_buttons()
    {
        PlayerPrefs.SetInt("INPUT", 3);
        PlayerPrefs.SetInt("InputSet", 1);
        Offs[0].SetActive(false);
        Offs[1].SetActive(false);
        Offs[2].SetActive(true);
        GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1);
    }
    public void InputOption_Tilt()
    {
      
        PlayerPrefs.SetInt("INPUT", 2);
        PlayerPrefs.SetInt("InputSet", 1);
        Offs[0].SetActive(false);
        Offs[1].SetActive(true);
        Offs[2].SetActive(false);
        GM.HudElements[9].transform.localPosition = new Vector3(-490, GM.HudElements[9].transform.localPosition.y, 1);
    }
    public void Cancel() {
        if (fromPause)
        {
            fromPause = false;
            // ResumeGame unpauses first, then StartGameNow reapplies the possibly changed input
            // mode.
            GM.ResumeGame();
            Controls.SetActive(false);
            StartGameNow();
        }
        else
        {
            Controls.SetActive(false);
            HUD.SetActive(true);
        }
    }
    public void StartGameNow() {
        if (PlayerPrefs.GetInt("INPUT", 1) == 1)
        {
            // Navigators are shown only in the button mode and hidden in the other two.
            for (int i = 0; i < Navigators.Length; i++)
            {
                Navigators[i].SetActive(false);
            }

            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;

            Offs[0].SetActive(true);
            Offs[1].SetActive(false);
            Offs[2].SetActive(false);

            GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1);
        }
        else if (PlayerPrefs.GetInt("INPUT", 1) == 2)
        {
            for (int i = 0; i < Navigators.Length; i++)
            {
                Navigators[i].SetActive(false);
            }

            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;

            Offs[0].SetActive(false);
            Offs[1].SetActive(true);
            Offs[2].SetActive(false);
            GM.HudElements[9].transform.localPosition = new Vector3(-490f, GM.HudElements[9].transform.localPosition.y, 1);
        }
        else
        {
            // Any INPUT value other than 1 or 2 ends up here, including 3.
            for (int i = 0; i < Navigators.Length; i++)
            {
                Navigators[i].SetActive(true);
            }
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            Offs[0].SetActive(false);
            Offs[1].SetActive(false);
            Offs[2].SetActive(true);
            GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1);
        }
        // Gear 1 shows the gear control and race button; 0 shows the no-gear variant instead.
        if (PlayerPrefs.GetInt("Gear", 1) == 1)
        {
            Gear.SetActive(true);
            NoGear.SetActive(false);
            RaceBtn.SetActive(true);
        }
        else {
            NoGear.SetActive(true);
            Gear.SetActive(false);
            RaceBtn.SetActive(false);
        }
    }
}
