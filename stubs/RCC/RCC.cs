// Stand-in for the car-controller package: its camera and car controller as plain scripts; driving and camera switching are not rebuilt.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public int cameraSwitchCount;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool repairNow;
}
