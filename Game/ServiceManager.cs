using MiveVik.Data.Entities.Output.Account;

/// <summary>
/// The games' side of the game's server: the signed-in account's coins, its current avatar and that avatar's
/// gender, the rank table and the scores posted. The avatar handed out is the game's own copy: changes reach
/// the server with UpdateAvatar.
/// </summary>
[System.Serializable]
public class ServiceManager
{
	[System.Serializable]
	public class Rank
	{
		public long ID;
		public int RequiredExperience;
	}

	static GameServer.Account account;
	static Avatar avatar;

	static GameServer.Account Account
	{
		get
		{
			// A new sign-in drops the avatar copy of the last one.
			if (account != GameServer.Account.SignedIn)
			{
				account = GameServer.Account.SignedIn;
				avatar = null;
			}
			return account;
		}
	}

	public static int GetCoins()
	{
		return Account.Coins;
	}

	/// <summary>Adds to the coin balance; a negative amount spends.</summary>
	public static void UpdateCoins(int delta)
	{
		Account.UpdateCoins(delta);
	}

	public static Avatar GetCurrentAvatar()
	{
		GameServer.Account signedIn = Account;
		if (avatar == null) avatar = signedIn.GetAvatar();
		return avatar;
	}

	/// <summary>The avatar's gender: 1 male, Gender.FEMALE (2) female.</summary>
	public static int GetCurrentAvatarGender()
	{
		return Account.Gender;
	}

	/// <summary>Sends the avatar's experience and rank, as the game changed them, to the server.</summary>
	public static void UpdateAvatar()
	{
		Account.UpdateAvatar(GetCurrentAvatar());
	}

	/// <summary>The ranks by rising RequiredExperience, as the server lists them.</summary>
	public static Rank[] GetRanks()
	{
		GameServer.Rank[] ranks = Account.Ranks;
		var result = new Rank[ranks.Length];
		for (int i = 0; i < ranks.Length; i++)
			result[i] = new Rank { ID = ranks[i].ID, RequiredExperience = ranks[i].RequiredExperience };
		return result;
	}

	/// <summary>Posts a finished game's score with two values of that game (the goal game: the level and 0).</summary>
	public static void PostScore(int game, int score, int value1, int value2)
	{
		Account.PostScore(game, score, value1, value2);
	}
}
