using UnityEngine;

/// <summary>
/// A scene's settings object, which the scene hands to SSMenuManager.ApplySceneSettings when it comes
/// in. The Td game reads none of its values itself.
/// </summary>
public class SSSceneSettings : MonoBehaviour
{
}
