// Stand-in for the phone platform's side of WinPhoneInterface: no ad network, store or share sheet is
// here, so each call prints what it asks for. The host hands it to FenvoRoManage.
using System;

public class PhonePlatform : WinPhoneInterface
{
	public void Admob(bool isBanner, bool isVisible)
	{
		Console.WriteLine("platform: Admob " + (isBanner ? "banner" : "full screen") + (isVisible ? " shown" : " hidden"));
	}

	public void VoteMe()
	{
		Console.WriteLine("platform: VoteMe");
	}

	public void ShareGame()
	{
		Console.WriteLine("platform: ShareGame");
	}
}
