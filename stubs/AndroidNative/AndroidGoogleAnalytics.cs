// Stand-in for the analytics plug-in, which can't be had here: each call prints one line with
// its fields.
using System;

public class AndroidGoogleAnalytics {
	public static readonly AndroidGoogleAnalytics instance = new AndroidGoogleAnalytics();

	public void StartTracking() {
		Console.WriteLine("Analytics: tracking");
	}

	public void SendView(string view) {
		Console.WriteLine("Analytics: view " + view);
	}

	public void SendEvent(string category, string action, string label) {
		Console.WriteLine("Analytics: event " + category + " / " + action + " / " + label);
	}
}
