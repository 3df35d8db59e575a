/*
 * Keeps the 1-based CurrentMission, shows its level object, and places the player car at that
 * mission's stored position and rotation. Levels, PlayerPositions and PlayerRotations are all
 * indexed by CurrentMission - 1, so they must line up. NextMission and PrevMission browse with
 * wraparound and show the lock when a mission is more than one past the highest won; the
 * PlayThisMission methods save the chosen number, reset the timer from it and hand off to
 * GameManager.CloseHElpPanel.
 */
using UnityEngine;

public class MissionHandler : MonoBehaviour
{
    public Vector3[] PlayerPositions;
    public Vector3[] PlayerRotations;
    public GameObject[] Levels;
    public GameObject Player;
    public GameManager GM;
    public UILabel CurrentMissLabel;
    int CurrentMission;
    public GameObject Lock;
    public GameObject ActiveLevel;
    public GameObject[] PlayercarPrefab;
    public UILabel CurrentLevel;
    public DirectionArrow Arrow;
    // Start is called before the first frame update
    void Start()
    {
        // Mission defaults to 1; a saved value of 0 or above Levels.Length makes this index fail.
        CurrentMission = PlayerPrefs.GetInt("Mission", 1);
        CurrentMissLabel.text = "" + CurrentMission;
        Levels[CurrentMission-1].SetActive(true);

        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public void DoThePositioning(GameObject P) {
        if (Player != null)
            Destroy(Player);
        Player = P;
        Player.transform.position = PlayerPositions[CurrentMission - 1];
        Player.transform.localEulerAngles = PlayerRotations[CurrentMission - 1];
        ActiveLevel = Levels[CurrentMission - 1];
        // The arrow follows the car and points at the level's "park 1" child.
        Arrow.AC = Player;
        Arrow.Rotate(ActiveLevel.transform.Find("park 1"));
    }
    public void NextMission() {
        Levels[CurrentMission-1].SetActive(false);
        // Wraps past the last level: with 15 levels, 15 becomes 16 % 16 = 0, which is then set to
        // 1.
        CurrentMission = (CurrentMission+1) % (Levels.Length+1);
        if (CurrentMission <= 0)
            CurrentMission = 1;
        CurrentMissLabel.text = "" + CurrentMission;
        Levels[CurrentMission-1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];
        // Locked when more than one past the highest won: with MissionWon 3, mission 4 is open and
        // mission 5 locked.
        if (PlayerPrefs.GetInt("MissionWon", 0) +1 < CurrentMission)
            Lock.SetActive(true);
        else
            Lock.SetActive(false);
    }
    public void PrevMission()
    {
        Levels[CurrentMission - 1].SetActive(false);
        CurrentMission = CurrentMission - 1;
        // Going below 1 wraps to the last level.
        if (CurrentMission <= 0)
            CurrentMission = Levels.Length;
        CurrentMissLabel.text = "" + CurrentMission;
        Levels[CurrentMission - 1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];
        if (PlayerPrefs.GetInt("MissionWon", 0)+1 < CurrentMission)
            Lock.SetActive(true);
        else
            Lock.SetActive(false);
    }
    public void SetNextMission() {
        Levels[CurrentMission - 1].SetActive(false);
        // Same wrap as NextMission, but bounded by PlayerPositions.Length.
        CurrentMission = (CurrentMission + 1) % (PlayerPositions.Length + 1);
        if (CurrentMission <= 0)
            CurrentMission = 1;
    }
    public void PlayThisMission_Win()
    {
        Levels[CurrentMission - 1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];
        PlayerPrefs.SetInt("Mission", CurrentMission);
        CurrentLevel.text = "Level : " + CurrentMission;
        // GT.Start runs after the pref is saved, since it derives the time limit from Mission.
        GM.GT.Start();
        GM.CloseHElpPanel();
    }
    public void PlayThisMission_Lose()
    {
        Destroy(Player);
        GM.SetActiveCar();
        Player.gameObject.SetActive(false);
        Player.transform.name = PlayerPrefs.GetString("SelectedCar");
        Player.transform.position = PlayerPositions[CurrentMission - 1];
        Player.transform.localEulerAngles = PlayerRotations[CurrentMission - 1];

        Levels[CurrentMission - 1].SetActive(true);
        // Restores the parking marker's yellow colours and rearms its one-time park report for the
        // retry.
        Levels[CurrentMission - 1].transform.Find ("park 1").Find("yellow aerrow").GetComponent<ParkingCollider>().ResetColors ();
        ActiveLevel = Levels[CurrentMission - 1];
        
        PlayerPrefs.SetInt("Mission", CurrentMission);
        
        GM.GT.Start();
        GM.CloseHElpPanel();
    }
   
    public void PlayThisMission()
    {
        // Starts only an unlocked mission, using the same test as the lock icon.
        if (PlayerPrefs.GetInt("MissionWon", 0) +1 >= CurrentMission)
        {
            
            PlayerPrefs.SetInt("Mission", CurrentMission);
            CurrentLevel.text = "Level : " + CurrentMission;
            GM.GT.Start();
            GM.CloseHElpPanel();
        }
    }
}
