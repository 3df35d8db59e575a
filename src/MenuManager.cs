/*
 * Main menu actions: Start marks InCollection1 as collected on every run, play shows a loading
 * label and loads Store, MoreGames opens a store page.
 */
using UnityEngine;
public class MenuManager : MonoBehaviour
{
    public UILabel L;
    void Start()
    {
            PlayerPrefs.SetString("InCollection1", "Collected");
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public void play() {
        L.text = "Loading...";
        Application.LoadLevel("Store");
    }
    public void MoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
}
