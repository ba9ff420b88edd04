using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A scene run from the start, with fresh PlayerPrefs and the server's account as its data file has it.</summary>
static class FreshStart
{
	/// <summary>Runs the scene on the commands after setting the given int prefs (name, value, ...); gives what it printed.</summary>
	public static string Run(string scene, string commands, params string[] prefs)
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
		GameServer.Account.SignIn(GameServer.Account.DataFile);
		var output = new StringWriter();
		Assert.Equal(0, Program.Run(scene, new StringReader(commands), output));
		return output.ToString();
	}
}
