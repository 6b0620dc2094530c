using UnityEngine;

/// <summary>
/// Debug switches, all off in the program, and the analytics services' switches, on. Scripts read
/// the instance flags through SingletonBehaviour&lt;DebugManager&gt;.instance, the services' statically.
/// </summary>
public class DebugManager : MonoBehaviour
{
    public static bool SWRVE_ON = true;
    public static bool LEANPLUM_ON = true;

    public bool debug_mode = false;
    /// <summary>
    /// Burns gas fast and waits 30 seconds instead of 10 minutes for a free tank.
    /// </summary>
    public bool gasDebug = false;
    public bool gpgDebug = false;
    public bool shop_debug = false;
    public bool adColony_debugZone = false;
    public bool sending_to_swrve_revenueInfo = false;
}
