using UnityEngine;

/// <summary>
/// Empty component; it holds no handlers, so adding it to a scene changes nothing.
/// </summary>
public class StoreKitEventListener : MonoBehaviour
{



}
