using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Client of the game's server: submits the best score with the player's name, and fetches the top
/// scores. Each request names the player, the device and the game.
/// </summary>
public class HTTPControllerScript
{
	public static string data;
	public static event Action OnReceived;
	private static string _url = "http://games.example/manager/index.php/services/";

	public static IEnumerator SubmitScore(int score)
	{
		return Request("submitscore?score=" + score + "&" + Player(), false);
	}

	/// <summary>
	/// isNotify raises OnReceived when the answer has come.
	/// </summary>
	public static IEnumerator getTopScore(bool isNotify)
	{
		return Request("gettopscore?" + Player(), isNotify);
	}

	private static string Player()
	{
		return "name=" + Uri.EscapeDataString(PlayerPrefs.GetString("NameOfMe", "Guest")) + "&device=" + Uri.EscapeDataString(SystemInfo.deviceUniqueIdentifier) + "&comid=" + Uri.EscapeDataString(Application.bundleIdentifier);
	}

	private static IEnumerator Request(string path, bool isNotify)
	{
		WWW www = new WWW(_url + path);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(www.error);
			yield break;
		}
		data = www.text;
		if (isNotify && OnReceived != null)
			OnReceived();
	}
}
