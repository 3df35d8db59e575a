/*
 * Keeps an arrow 2 units above the car AC and turns it toward the transform passed to Rotate,
 * doing nothing while GameManager.Paused is set, so Rotate must run before the first unpaused
 * frame.
 */
using UnityEngine;

public class DirectionArrow : MonoBehaviour
{
    Transform MyTarget;
    public GameObject AC;
    void Start()
    {
        
    }
    Vector3 targetPoint;
    Quaternion targetRotation;
    Quaternion _lookRotation;
    Vector3 _direction;
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Paused)
            return;
        // The parent, not the arrow itself, is moved, placing the arrow's pivot 2 units above the
        // car each frame.
        transform.parent.localPosition = new Vector3(AC.transform.position.x,AC.transform.position.y+2,AC.transform.position.z);
        
        _direction = (MyTarget.position - transform.position).normalized;
        _lookRotation = Quaternion.LookRotation(_direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 20f);
        // Overrides the eased rotation: x is fixed at 270, z at 0, and 60 is added to y.
        transform.localEulerAngles = new Vector3(270f, transform.localEulerAngles.y + 60, 0f);
    }
    public void Rotate(Transform Target) {
        MyTarget = Target;
    }
   
}
