using UnityEngine;

/// <summary>
/// IOS 매니저.
/// </summary>
public class iOSManager : MonoBehaviour
{
}
