using UnityEngine;

/// <summary>
/// One scene of the game as the start builds it: the scene's objects made with the game's real classes, their
/// public fields filled the way the scene would. Each scene is a class of its own under Scenes/; the start finds
/// them all by reflection and registers each under its Name, which the command line and Application.LoadLevel use.
/// </summary>
public abstract class Scene
{
	public abstract string Name { get; }

	/// <summary>Creates the objects (see the top of stubs/UnityEngine/Engine.cs); Awake and OnEnable follow it.</summary>
	public abstract void Build();

	/// <summary>Prints what the player sees now that the game does not print itself; called after each wait.</summary>
	public virtual void Show() { }
}
