using UnityEngine;

public class IntroCamera : MonoBehaviour
{
    public Transform Center;
    public MissionHandler MH;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (MH.ActiveLevel == null)
            return;
        // The camera target is found by path every frame, so each level needs park 1/yellow
        // aerrow/Line.
        Center = MH.ActiveLevel.transform.Find("park 1").Find("yellow aerrow").Find("Line");
        transform.LookAt(Center);
        // Moves sideways while looking at the target, so the camera circles the bay.
        transform.Translate(Vector3.right * Time.deltaTime * 2);

    }
}
