/*
 * Drives one mission: it spawns the chosen car, starts the timer countdown, and ends the mission
 * on a park, the last enemy kill, a time out or a blast. The static Paused flag is shared with the
 * timer and arrow scripts, which stop working while it is set, and EnableDisable flips it together
 * with the HUD. Cash, camera choice, selected car, mission and achievements live in PlayerPrefs,
 * so they survive the scene reloads done by NextMission, Restart and MainMenu. Win and lose both
 * freeze time with timeScale 0 and show their panel over the intro camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Starts true so nothing runs before the countdown ends; cleared by EnableDisable(true),
    /// ResumeGame or MainMenu.
    /// </summary>
    public static bool Paused = true;
    public TestAds Ads;
    public UIPanel pause,LoseGame, Wingame;
    public UILabel MainScore;
    public GameObject[] HudElements;
    public Sounds S;
    public GameObject[] CarsToDisplay;
    public GameObject[] EnemyCarsToDisplay;
    GameObject ActiveCar;
    GameObject EnemyCar;
    public GameObject[] CarCameras;
    public GameObject ParkingBtn,IntroCamera;
    public GameObject[] Gear_InputButtons;
    public GameObject MainPanel;
    public GameObject[] BackMirrors;
    public GameObject DashBoard;
    public Transform Needle;
    public GameObject[] PluginItems;
    int EnemiesKilled;
    int Scores;
    public GameObject Lading;
    public UILabel ReasonMissionFail;
    public string Gear = "N";
    public InputOptions IOP;
    public GameObject BlastParticles;
    public GameTimer GT;
    public MissionHandler MH;
    void  Awake()
    {
        Paused = true;
        EnableDisable(false);
        // Shows the saved cash total as soon as the scene loads.
        MainScore.text = "" + PlayerPrefs.GetInt("TotalCash", 0);
    }
    void Start()
    {
        Time.timeScale = 1;
    }
    public void SwitchCameras()
    {
        // The camera index is saved, so SetActiveCar and ActivateCars later use the same view.
        int x = PlayerPrefs.GetInt("CarCamera", 0);
        CarCameras[x].SetActive(false);
        // Cycles through the rigs: with two cameras, 0 becomes 1 and 1 wraps back to 0.
        x = (x + 1) % CarCameras.Length;
        PlayerPrefs.SetInt("CarCamera", x);
        CarCameras[x].SetActive(true);
        // Only the last camera in the list gets the dashboard.
        if (x == CarCameras.Length - 1)
        {
            DashBoard.SetActive(true);
        }
        else {
            DashBoard.SetActive(false);
        }
    }
    public void CarParked()
    {
        // Park and unpark events are ignored while paused, including after a win or loss.
        if (Paused)
            return;
        ParekedSuccesfully();
    }
    public void  CarUnParked()
    {
        if (Paused)
            return;
        ParkingBtn.SetActive(false);
    }
    public void ParekedSuccesfully()
    {
        WinGame();

    }
    public void AssignEnemies(GameObject[] E)
    {
        // Copies the given array, so later changes to the caller's array do not alter the enemy
        // count.
        EnemyCarsToDisplay = new GameObject[E.Length];
        for (int i = 0; i < E.Length; i++)
            EnemyCarsToDisplay[i] = E[i];
    }
    public void KillEnemies()
    {
        // Each kill pays 50 cash; on the last kill a second ScoreUpdate plus the one inside
        // WinGame add 100 more, so the final kill is worth 150 in total.
        EnemiesKilled++;
        ScoreUpdate();
        // The win fires only on exact equality, so EnemyCarsToDisplay must hold exactly the
        // enemies that can be killed.
        if (EnemiesKilled == EnemyCarsToDisplay.Length)
        {
            ScoreUpdate();
            WinGame();
        }
    }
    public void HideEnemies()
    {
        for (int i = 0; i < EnemyCarsToDisplay.Length; i++)
        {
            EnemyCarsToDisplay[i].SetActive(false);
        }
    }
    public void StartGame()
    {
    }
    public GameObject GetActiveCar()
    {
        return ActiveCar;
    }
    public void SetActiveCar()
    {
        // The saved car number is 1-based text: "3" selects CarsToDisplay[2]; text that is not an
        // integer makes int.Parse throw.
        string ActiveCarIndex = PlayerPrefs.GetString("SelectedCar", "1");
        int A = int.Parse(ActiveCarIndex);
        // Replaces any earlier car so only one player car exists.
        if (ActiveCar != null)
            Destroy(ActiveCar);
        ActiveCar = Instantiate(CarsToDisplay[A - 1]);
        ActiveCar.name = PlayerPrefs.GetString("SelectedCar");
        PluginItems[0].SetActive(true);
        PluginItems[1].SetActive(true);

        ActiveCar.SetActive(true);
   
        // Slots 0 and 1 of CarCameras are refilled from the new car's rigs, since the previous
        // ones belonged to the destroyed car.
        CarCameras[0] = ActiveCar.transform.GetComponent<RCC_CameraConfig>().MyCams.Find("Car Camera Rig").gameObject;

        CarCameras[1] = ActiveCar.transform.GetComponent<RCC_CameraConfig>().MyCams.Find("Car Camera Rig Driver").gameObject;
        int x = PlayerPrefs.GetInt("CarCamera", 0);
        // Turns on the saved view; a saved index past the end of CarCameras throws.
        CarCameras[x].SetActive(true);
 
    }
    public void  CloseHElpPanel()
    {
        // Undoes the timeScale 0 left by a win or loss screen.
        Time.timeScale = 1.0f;
        // Order matters: the car must exist before MissionHandler places it, and GotIt starts the
        // countdown that finally unpauses play.
        SetActiveCar();
    
        MH.DoThePositioning (ActiveCar);
        MainPanel.SetActive(false);

        IntroCamera.SetActive(false);
        Wingame.gameObject.SetActive(false);
        LoseGame.gameObject.SetActive(false);
        IOP.StartGameNow();
        GT.GotIt();
    }
    
    public void NextMission() {
        
        Lading.SetActive(true);
        // The saved mission stops rising at 15; the scene then reloads and reads it again.
        if (PlayerPrefs.GetInt("Mission") < 15)
        {
            PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);
        }
        Application.LoadLevel (Application.loadedLevel);
    }
    public void Refresh()
    {
        ActiveCar.transform.Find("Car").localEulerAngles = new Vector3(0, 0, 0);
    }
    void Update()
    {
        if (ActiveCar != null)
        {
             if (!Paused)
            {
                float speed1 = 0;
                // Uses the absolute speed so reversing also moves the needle: speed -30 gives 30,
                // times 8 gives a 240 degree turn.
                if (ActiveCar.GetComponent<RCC_CarControllerV3>().speed < 0)
                {
                    speed1 = -ActiveCar.GetComponent<RCC_CarControllerV3>().speed;
                }
                else
                {
                    speed1 = ActiveCar.GetComponent<RCC_CarControllerV3>().speed;
                }
                float a = speed1 * 8f;
                if (a < 0)
                    a = 0;
                Needle.localEulerAngles = new Vector3(0f, 0f, -a);
            }

        }
    }
    public void ScoreUpdate() {
        // Each call adds a fixed 50 to the saved total and refreshes the label.
        int Cash = PlayerPrefs.GetInt("TotalCash", 0);
        Cash = Cash + 50;
        PlayerPrefs.SetInt("TotalCash", Cash);
        MainScore.text = "" + Cash;
    }
    public void PauseGame() {
        // Stops time and switches off the HUD and car extras; ResumeGame reverses each of these
        // steps.
        Ads.Interstitials();
        Time.timeScale = 0;
        Paused = true;
        EnableDisable (false);
        pause.gameObject.SetActive(true);
        ActivateCars(false);
    }
    public void TakeControls()
    {
        // Like PauseGame but with no panel, ad or time stop; EnableDisable still sets Paused.
        EnableDisable(false);
        ActivateCars(false);

    }
    public void ResumeGame()
    {
        Time.timeScale = 1.0f;
        ActivateCars(true);
        Paused = false;
        EnableDisable (true);
        pause.gameObject.SetActive(false);
       
    }
    public void MainMenu() {

        Lading.SetActive(true);
        // Static Paused keeps its value across the scene load.
        Paused = false;
        EnableDisable(true);
        LoseGame.gameObject.SetActive(false);
        pause.gameObject.SetActive(false);
        Application.LoadLevel("Store");
    }
    public void Restart()
    {
        pause.gameObject.SetActive(false);
        LoseGame.gameObject.SetActive(false);
        Wingame.gameObject.SetActive(false);
        // The loading object's parent is activated as well, since a child under an inactive parent
        // stays hidden.
        Lading.transform.parent.gameObject.SetActive(true);
        Lading.SetActive(true);
        // Reloads the current scene by name, so mission and cash come back from PlayerPrefs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
    public void Endgame(string reason) {
        Ads.Interstitials();
        // The reason text, such as "Time Out" or "Blast", is shown on the lose panel.
        ReasonMissionFail.text = reason;
        Time.timeScale = 0;
        ParkingBtn.SetActive(false);
        Paused = true;
        S.Play_GameLose();
        EnableDisable(false);
        IntroCamera.SetActive(true);
        Gear = "N";
       
        ActivateCars(false);
        LoseGame.gameObject.SetActive(true);
    }
    public void BlastTheCar()
    {
        BlastParticles.SetActive(true);
        // The particles play for 3 seconds before the lose screen; Invoke finds the method by
        // name, so renaming EndgameAfterBlast breaks this.
        Invoke("EndgameAfterBlast", 3);
    }
    void EndgameAfterBlast()
    {
        Endgame("Blast");
    }
    public void WinGame() {
      
        
        Ads.Interstitials();
        Time.timeScale = 0;
        // MissionWon keeps the highest mission ever won, so replaying an older mission neither
        // lowers it nor grants achievements again.
        if (PlayerPrefs.GetInt("MissionWon", 0) < PlayerPrefs.GetInt("Mission", 1))
        {
            PlayerPrefs.SetInt("MissionWon", PlayerPrefs.GetInt("Mission", 1));
            // Achievements unlock on first reaching missions 2, 4, 6, 8 and 10.
            if (PlayerPrefs.GetInt("MissionWon") == 2)
            {
                PlayerPrefs.SetInt("Ach1", 1);
            }
            if (PlayerPrefs.GetInt("MissionWon") == 4)
            {
                PlayerPrefs.SetInt("Ach2", 1);
            }
            if (PlayerPrefs.GetInt("MissionWon") == 6)
            {
                PlayerPrefs.SetInt("Ach3", 1);
            }
            if (PlayerPrefs.GetInt("MissionWon") == 8)
            {
                PlayerPrefs.SetInt("Ach4", 1);
            }
            if (PlayerPrefs.GetInt("MissionWon") == 10)
            {
                PlayerPrefs.SetInt("Ach5", 1);
            }

        }
        Gear = "N";
        ScoreUpdate();
        Paused = true;
        EnableDisable(false);
        // Advances MissionHandler's own counter; the saved Mission pref is not changed here.
        MH.SetNextMission();
        IntroCamera.SetActive(true);
       
        ActivateCars(false);
        Wingame.gameObject.SetActive(true);
        GT.GameWin(Scores);
    }
    public void EnableDisable(bool val) {
        // Paused is the inverse: showing controls means play is running.
        Paused = !val;
        // The steering wheel appears only when INPUT is 1.
        if (PlayerPrefs.GetInt("INPUT", 1) == 1)
            IOP.SteeringWheel.SetActive(val);
        for (int i = 0; i < HudElements.Length; i++)
        {
            HudElements[i].GetComponent<UIButton>().enabled = val;
            // Every element's button is toggled, but the one named "Park" keeps its shown or
            // hidden state, leaving that to other code such as CarUnParked and Endgame.
            if (HudElements[i].name != "Park")
            {
                Debug.Log("ED" + val);
                HudElements[i].SetActive(val);
            }
                
            // With gear mode off, HUD elements 8 and 9 stay hidden even when val is true, so the
            // array needs at least ten entries.
            if (PlayerPrefs.GetInt("Gear", 1) == 0)
            {
                HudElements[8].SetActive(false);
                HudElements[9].SetActive(false);
            }
        }
    }
    public void ActivateCars(bool val)
    {
        // The dashboard shows only when cars are being activated and the saved camera is the last
        // one.
        int x = PlayerPrefs.GetInt("CarCamera", 0);
        if (x == CarCameras.Length - 1)
        {
            if (val)
            {
                DashBoard.SetActive(true);
            }
            else
            {
                DashBoard.SetActive(false);
            }
        }
        else {
            DashBoard.SetActive(false);
        }
        PluginItems[0].SetActive(val);
        PluginItems[1].SetActive(val);
        // The car and all three mirrors are set active whatever val is.
        ActiveCar.SetActive(true);
      
        BackMirrors[0].SetActive(true);
        BackMirrors[1].SetActive(true);
        BackMirrors[2].SetActive(true);
    }


    public void Open_BikeGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bikegame");
    }
    public void Open_Panda()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.pandagame");
    }
}
