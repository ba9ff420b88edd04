using UnityEngine;

/// <summary>
/// The menu scene's manager. The Td game hands it the loader object that covers the load of the
/// menu scene, so the menu can take it down once it is up.
/// </summary>
public static class MenuManager
{
    public static GameObject LoaderObject;
}
