// Stand-in for the car controller plug-in, which cannot be had here: its shared settings, the
// car's speed and the car's camera rigs, with only the members the scripts use. It drives nothing.
using UnityEngine;

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useSteeringWheelForSteering, useAccelerometerForSteering, useAutomaticGear;
}

public class RCC_CarControllerV3 : MonoBehaviour { public float speed; }
public class RCC_CameraConfig : MonoBehaviour { public Transform MyCams; }
