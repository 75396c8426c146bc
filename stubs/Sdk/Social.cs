// Stand-in of the share SDK (a phone SDK): its settings are taken and dropped, and a share calls
// the delegate back with 200 when the image file exists, else with an error code and message.
using System.IO;

public static class Social
{
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public static void SetAppKey(string appKey)
	{
	}

	public static void SetTargetUrl(string url)
	{
	}

	public static void SetQQAppIdAndAppKey(string appId, string appKey)
	{
	}

	public static void SetWechatAppId(string appId)
	{
	}

	public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
	{
		if (File.Exists(imagePath))
		{
			callback(platforms[0], 200, string.Empty);
		}
		else
		{
			callback(platforms[0], 404, "image not found: " + imagePath);
		}
	}
}
