using UnityEngine;

/// <summary>
/// Empty component, kept so scenes or prefabs that reference it can still load.
/// </summary>
public class inAppManager : MonoBehaviour
{
}
