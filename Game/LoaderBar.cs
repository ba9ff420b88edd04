using UnityEngine;

/// <summary>
/// The loading screen's bar. The scripts only hand it around and hide its object once a game is loaded.
/// </summary>
[System.Serializable]
public class LoaderBar : MonoBehaviour
{
}
