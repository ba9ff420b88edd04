using UnityEngine;

/// <summary>
/// The menu system around the mini-games: it keeps the container that a running game's objects are put under,
/// takes the settings of a scene that comes in, and brings in its own panels and loaders. The menu scene is not
/// part of this program, so the panels it would show are reported; the goal game's loader loads it afresh.
/// </summary>
[System.Serializable]
public class SSMenuManager
{
	public const string GoalGameLevel = "moles";

	static GameObject container;

	public static GameObject GetContainer()
	{
		return container;
	}

	public static void SetContainer()
	{
		container = new GameObject("Game Container");
	}

	/// <summary>Takes the running game away with everything under its container.</summary>
	public static void DeleteContainer()
	{
		Object.Destroy(container);
		container = null;
	}

	public static void BringInPanel(string panel, bool immediate)
	{
		Debug.Log("Menu: " + panel);
	}

	/// <summary>A game scene hands its settings over as it comes in.</summary>
	public static void ApplySceneSettings(SSSceneSettings settings)
	{
		Debug.Log("Menu: scene settings " + settings.name);
	}

	public static void DismissTaxi()
	{
		Debug.Log("Menu: taxi dismissed");
	}

	public static void DisplayGMLoader()
	{
		Debug.Log("Menu: Goaly Moley loader");
		Application.LoadLevel(GoalGameLevel);
	}
}
