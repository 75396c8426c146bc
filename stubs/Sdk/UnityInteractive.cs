// Stand-in of the phone's in-app purchase bridge: billing is not available here, so every request
// stays unpaid and no purchase completes.
public static class UnityInteractive
{
	public static string msLastRequest;

	public static void RequestBuy(string productID)
	{
		msLastRequest = productID;
		System.Console.WriteLine("purchase not completed (no billing here): " + productID);
	}
}
