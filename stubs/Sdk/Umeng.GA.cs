// Stand-in of the Umeng analytics SDK's GA class (a phone SDK): it records what it is told.
using System.Collections.Generic;

namespace Umeng
{
	public static class GA
	{
		public static List<string> msEvents = new List<string>();

		public static void StartLevel(string level)
		{
			msEvents.Add("StartLevel:" + level);
		}
	}
}
