using UnityEngine;

/// <summary>
/// Holds the avatar's two bodies, male and female, each with the ball it carries and that ball's holder. The
/// signed-in avatar's gender picks the active ones.
/// </summary>
[System.Serializable]
public class AvatarContainer : MonoBehaviour
{
	public GameObject MaleObject;
	public GameObject FemaleObject;
	public GameObject MaleBall, FemaleBall;
	public GameObject MaleBallController, FemaleBallController;
	public AvatarBuilder Builder;

	static bool Female
	{
		get
		{
			return ServiceManager.GetCurrentAvatarGender() == Gender.FEMALE;
		}
	}

	public GameObject GetActiveGender()
	{
		return Female ? FemaleObject : MaleObject;
	}

	public GameObject GetActiveBall()
	{
		return Female ? FemaleBall : MaleBall;
	}

	public GameObject GetActiveBallController()
	{
		return Female ? FemaleBallController : MaleBallController;
	}

	/// <summary>Lets the active body's animation run again after DisableAnimator froze it.</summary>
	public void EnableAnimator()
	{
		GetActiveGender().animation.enabled = true;
	}

	public void DisableAnimator()
	{
		GetActiveGender().animation.enabled = false;
	}
}
