using System.Collections;
using UnityEngine;

/// <summary>
/// The game's platform layer: ads, rating and sharing go to the WinPhoneInterface that the platform
/// hands in as myPlatform.
/// </summary>
public class FenvoRoManage
{
	public static WinPhoneInterface myPlatform;
	public static bool isAds;
	public static int myAds;

	/// <summary>
	/// Ads run when the platform has handed in its interface.
	/// </summary>
	public static void StartService()
	{
		isAds = myPlatform != null;
	}

	/// <summary>
	/// isFirst marks the splash's request. A full-screen ad shows when isFull is set; otherwise the
	/// banner shows or hides as isBanner says.
	/// </summary>
	public static void ShowAds(bool isFirst, bool isBanner, bool isFull)
	{
		if (!isAds) return;
		if (isFull)
			myPlatform.Admob(false, true);
		else
			myPlatform.Admob(true, isBanner);
	}

	public static IEnumerator SharePicture(string title, string message, string url)
	{
		Application.CaptureScreenshot(Application.persistentDataPath + "/share.png");
		yield return new WaitForEndOfFrame();
		myPlatform.ShareGame();
	}

	public static void VoteMe(string bundleId)
	{
		myPlatform.VoteMe();
	}
}
