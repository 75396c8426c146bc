// Stand-in of the Umeng analytics SDK's GA class (a phone SDK): it takes what it is told and drops it.
namespace Umeng
{
	public static class GA
	{
		public static void StartLevel(string level)
		{
		}
	}
}
