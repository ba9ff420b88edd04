using UnityEngine;

/// <summary>
/// The female twin of MaleGoalController: the same kick-phase moves, played on the avatar's female body.
/// </summary>
[System.Serializable]
public class FemaleGoalController : MaleGoalController {

	protected override GameObject Body { get { return AvaContainer.FemaleObject; } }
}
