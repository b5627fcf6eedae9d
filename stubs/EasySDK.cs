// Stand-in for the phone SDK EasySDK: it prints what the game asked of it and keeps the last request.
public static class EasySDK
{
	public static string asked;

	static void Ask(string request)
	{
		asked = request;
		System.Console.WriteLine("EasySDK." + request);
	}

	public static void CallShare(string text) => Ask("CallShare: " + text);
	public static void CallFeedBack() => Ask("CallFeedBack");
	public static void CallExit() => Ask("CallExit");
}
