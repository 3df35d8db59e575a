/*
 * Runs the mission clock: a countdown started by GotIt unpauses play, FixedUpdate then drains a
 * time limit set from the mission number and calls Endgame at zero, and GameWin fills the win
 * panel with score, elapsed time and best time.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameTimer : MonoBehaviour {
    public GameManager GM;
    public float timer = 0;
    public UILabel ScoreLabel, CountDownLabel;
    float startTime;
    public float CurrentTime;
    public UILabel CurrentTimeLabel;
    public Scrollbar GearSlider;
    public Sounds S;
    public UILabel FinalL;
    int Counts = 3;

    float Scores = 0;
    int CPNumber = 0;
    public int TotalCPs = 0;
    public UILabel ScoreWin, ScoreBestWin, TimerWin, TimerBestWin;
    public void Start()
    {
        // Three minutes per mission, capped at 15: mission 2 gives 360 seconds shown as 00:06:00,
        // and mission 5 and above give 15 minutes.
        int T= PlayerPrefs.GetInt("Mission") * 3;
        if (T > 15)
            T = 15;
        timer = T * 60;
        float a = Mathf.Floor(timer / 60);
        float b = timer % 60;
        CurrentTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}",0, a, b);
        GearSlider.value = 0;
    }
    public void StartGame() {
        
    }
    public void GotIt() {
        // The first tick comes after half a second, then one per second.
        InvokeRepeating("CountDown", 0.5f, 1);
       
    }
    void CountDown() {
        CountDownLabel.text = ""+Counts;
        S.Play_Go(Counts);
        Counts--;
        // After "0" is shown Counts reaches -1, so play starts on the fourth tick; resetting to 3
        // lets a later GotIt count again.
        if (Counts < 0) 
        {
            Counts = 3;
             startTime = Time.time;
            GM.ActivateCars(true);
            GM.EnableDisable(true);
            S.gameObject.SetActive(false);
            CountDownLabel.text = "";
            CancelInvoke("CountDown");
              }
    }
    void  Update()
    {
        

    }
    void  FixedUpdate()
    {

        if (GameManager.Paused)
            return;
   
        
        // Time.deltaTime inside FixedUpdate is the fixed step; once Endgame sets Paused, the early
        // return stops further calls.
        timer -= Time.deltaTime;
        float a = Mathf.Floor(timer / 60);
        float b = timer % 60;
        CurrentTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}",0 ,a, b);
        if (timer <= 0)
            GM.Endgame("Time Out");
    }
    public void  INCTimer()
    {
    }
    public void GameWin(int scores) {
        CurrentTime = Time.time - startTime;
        // Ten points per remaining second: 120.4 seconds left scores 1204.
        Scores = timer * 10;
        ScoreWin.text = Scores.ToString("F0");
        float a = Mathf.Floor(CurrentTime / 3600);
        // b is whole minutes since the start, not minutes within the hour.
        float b = Mathf.Floor(CurrentTime / 60);
        float c = CurrentTime % 60;
        
        TimerWin.text = string.Format("{0:00}:{1:00}:{2:00}",a, b, c);
        float ax = PlayerPrefs.GetFloat("BestTime", 0);
        // A stored 0 counts as no best time yet.
        if (CurrentTime < ax || ax == 0)
        {
            PlayerPrefs.SetFloat("BestTime", CurrentTime);
            ax = CurrentTime;
        }
        a = Mathf.Floor(ax / 3600);
        b = Mathf.Floor(ax / 60);
        c = ax % 60;
        TimerBestWin.text = string.Format("{0:00}:{1:00}:{2:00}",a, b, c);
    }
    public int TotalCP() {
        return TotalCPs;
    }
}
