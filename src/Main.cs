/*
 * Shows the Moregame object on start, only when the ProVersion pref is "OFF" and the loaded scene
 * is MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Main : MonoBehaviour
{
    public GameObject Adds;
    public GameObject Moregame;
    private void Awake()
    {
        
    }

    void Start()
    {
        
        if (PlayerPrefs.GetString("ProVersion", "") == "OFF" && Application.loadedLevelName=="MainMenu")
        {
            Moregame.SetActive(true);
        }
      
    }
    
    // Update is called once per frame
    void Update()
    {
       
    }
   public void Moregames() {
        
    }
}
