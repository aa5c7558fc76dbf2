// Stand-in for the Flurry analytics SDK's wrapper: events are printed, not sent.
public static class FlurryWrapper {
	public static void InitSDK () { System.Console.WriteLine ("Flurry InitSDK"); }

	public static void LogEvent (string eventName) { System.Console.WriteLine ("Flurry event " + eventName); }
}
