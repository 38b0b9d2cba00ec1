/*
 * Plain data holder for the RPM, speed and gear that the dashboard labels read.
 */
using UnityEngine;

public class RCCDashboardInputs : MonoBehaviour
{
    public float RPM;
    public float KMH;
    public float Gear;
}
