/*
 * Detects when a player-tagged car rests fully inside the parking box, turns the markers blue and
 * reports the park to GameManager once, until ResetColors sets them yellow and rearms it.
 */
using UnityEngine;

public class ParkingCollider : MonoBehaviour
{
    public GameManager GM;
    bool wasparkedbefore;
    public Material Blue, Yellow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
   
    public void OnTriggerStay(Collider Col)
    {
        if (Col.gameObject.tag == "Player")
        {
         
            // Fully inside means both corners of the car's mesh collider bounds lie within the box
            // bounds; a car overhanging either end does not count.
            if(GetComponent<BoxCollider>().bounds.Contains(Col.GetComponent<MeshCollider>().bounds.min))
                if (GetComponent<BoxCollider>().bounds.Contains(Col.GetComponent<MeshCollider>().bounds.max))
                {
                    // OnTriggerStay fires every physics step, so this flag keeps the report to
                    // one.
                    if (!wasparkedbefore)
                    {
                        wasparkedbefore = true;
                        foreach (Transform child in transform)
                        {
                            child.GetComponent<MeshRenderer>().material = Blue;
                        }
                        GM.CarParked();
                    }
                }
          
        }
    }
    public void ResetColors()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<MeshRenderer>().material = Yellow;
        }
        wasparkedbefore = false;
    }
   
}
