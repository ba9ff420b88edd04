/// <summary>
/// The avatar genders as ServiceManager.GetCurrentAvatarGender numbers them (the server's Site.Gender IDs).
/// </summary>
[System.Serializable]
public class Gender
{
	public const int FEMALE = 2;
}
