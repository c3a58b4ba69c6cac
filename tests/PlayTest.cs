using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and an unpaused, unmuted engine, with the log captured.
/// </summary>
public abstract class PlayTest
{
	protected readonly StringWriter log = new StringWriter ();

	protected PlayTest ()
	{
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "fishing-tests", "PlayerPrefs.txt");
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Console.SetOut (log);
	}

	// Commands the player types; each must be carried out.
	protected static void Play (params string[] commands)
	{
		foreach (string command in commands) {
			Assert.Null (Player.Do (command));
		}
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	protected static string Text (string name)
	{
		return GameObject.Find (name).GetComponent<UnityEngine.UI.Text> ().text;
	}
}
