// Stand-in for the game's server, which is not rebuilt. It keeps one signed-in account in memory: its coin
// balance, the gender and state of its current avatar, the rank table and the scores posted. It starts from a
// data file (GameServer/account.json beside the program, or the file given to SignIn) and prints each change.
using System;
using System.Collections.Generic;
using System.IO;
using MiveVik.Data.Entities.Output.Account;
using Newtonsoft.Json;

namespace GameServer
{
	public class Rank
	{
		public long ID;
		public int RequiredExperience;
	}

	public class PostedScore
	{
		public int Score;
	}

	public class Account
	{
		public static string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer", "account.json");
		static Account signedIn;

		/// <summary>The signed-in account, read from DataFile on first use.</summary>
		public static Account SignedIn { get { return signedIn ?? SignIn(DataFile); } }

		/// <summary>Signs the account in afresh from a data file.</summary>
		public static Account SignIn(string dataFile)
		{
			signedIn = JsonConvert.DeserializeObject<Account>(File.ReadAllText(dataFile));
			return signedIn;
		}

		public int Coins;
		public int Gender;
		public Avatar Avatar;
		public Rank[] Ranks = new Rank[0];
		public List<PostedScore> Scores = new List<PostedScore>();

		public void UpdateCoins(int delta)
		{
			Coins += delta;
			Log("coins " + (Coins - delta) + " -> " + Coins);
		}

		/// <summary>The avatar as the server holds it; the caller's copy changes nothing until UpdateAvatar.</summary>
		public Avatar GetAvatar() { return Copy(Avatar); }

		public void UpdateAvatar(Avatar avatar)
		{
			Avatar = Copy(avatar);
			Log("avatar " + avatar.ID + ": experience " + avatar.Experience + ", rank " + avatar.RankID);
		}

		public void PostScore(int game, int score, int value1, int value2)
		{
			Scores.Add(new PostedScore { Score = score });
			Log("game " + game + " score " + score + " (" + value1 + ", " + value2 + ")");
		}

		static Avatar Copy(Avatar avatar) { return JsonConvert.DeserializeObject<Avatar>(JsonConvert.SerializeObject(avatar)); }

		static void Log(string line) { Console.WriteLine("server: " + line); }
	}
}
