/*
 * Captures a screenshot at start and, on click, shares it with a line of text to several social
 * platforms. A share with status 200 sends a first-share message carrying this account id to the
 * server; failures are only logged.
 */
using UnityEngine;

public class Share : MonoBehaviour 
{
	public Texture2D  texture;
	private static Social.ShareDelegate shareCallback = null;

	void Start () 
	{
		Social.SetAppKey("YOUR_SOCIAL_APP_KEY");
		Application.CaptureScreenshot ("Screenshot.png");
	}
	void OnClick()
	{
		Platform[] platforms = new Platform[]{Platform.QQ, Platform.TENCENT_WEIBO, Platform.WEIXIN, Platform.WEIXIN_CIRCLE, Platform.SINA};
		Social.SetTargetUrl("http://www.cardgame.example");
		Social.SetQQAppIdAndAppKey("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
		Social.SetWechatAppId("YOUR_WECHAT_APP_ID");
		Social.ShareDelegate shareCallback = new Social.ShareDelegate((platform, stCode,errorMsg ) =>
		                                                   {
			if(stCode == 200)
			{
				MSG_CLIENT2CENTER_FIRST_SHARE send;
				send.mAccId = Net.msInstance.GetAccID();
				send.mId = (uint)MSG_ENUM.CLIENT2CENTER_FIRST_SHARE;
				int length = 0;
				byte[] buffer = NetWork.StructConvert.StructToBytes(send, out length);
				
				Net.msInstance.SendMessage(buffer, length);
				Debug.Log("分享成功");
			}
			else
			{
				Debug.Log("分享失败" + errorMsg);
			}
		});


		// The image is read from persistentDataPath under the file name Start captured, so sharing
		// depends on that capture being found there.
		Social.OpenShareWithImagePath (platforms, "搜索“上大人”，玩花牌赢话费。", Application.persistentDataPath + "/Screenshot.png", shareCallback);
		
	}
	
	void Update () {
	}
}
