// Stand-in for the Google Analytics plug-in: LogScreen prints the screen's name.
using System;

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Console.WriteLine("screen: " + title);
	}
}
