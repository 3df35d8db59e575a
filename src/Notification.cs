using UnityEngine;

public class Notification : MonoBehaviour
{
    public UILabel MyLabel;
    bool Move;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
     }
    /// <summary>
    /// Shows the text for one second, then hides the object.
    /// </summary>
    public void MyText(string message) {
        gameObject.SetActive(true);
        MyLabel.text = message;
        Move = true;
        CancelInvoke("Disapear");
        Invoke("Disapear", 1);
    }
    void Disapear() {
        gameObject.SetActive(false);
    }
}
