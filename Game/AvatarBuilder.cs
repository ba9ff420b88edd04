using UnityEngine;

/// <summary>
/// Builds the signed-in avatar's body: of the male and the female body parents, the one of the avatar's gender
/// is shown and the other hidden.
/// </summary>
[System.Serializable]
public class AvatarBuilder : MonoBehaviour
{
	public GameObject MaleParent;
	public GameObject FemaleParent;

	public void Build()
	{
		bool female = ServiceManager.GetCurrentAvatarGender() == Gender.FEMALE;
		MaleParent.SetActive(!female);
		FemaleParent.SetActive(female);
	}
}
