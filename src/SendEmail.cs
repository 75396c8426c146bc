/*
 * Mail compose dialog. Show clears both inputs, puts the recipient ID into a label and opens the
 * dialog. OnSend checks lengths and passes the mail to GameManager.Friend. OnCancel only hides the
 * dialog.
 */
using UnityEngine;

public class SendEmail : MonoBehaviour 
{
	public UIInput mTitle;
	public UIInput mContent;
	public UILabel mPlayerid;

	public void OnCancel()
	{
		gameObject.SetActive(false);
	}

	public void OnSend()
	{
		// Length counts UTF-16 characters, so exactly 12 Chinese characters are accepted.
		if(mTitle.value.Length > 12)
		{
			GameManager.sGameFunctionMgr.Show("标题过长，不得多于12字",MessageBox.DialogType.OK);
			return;
		}

		if(mContent.value.Length > 180)
		{
			GameManager.sGameFunctionMgr.Show("内容过长，不得多于180字",MessageBox.DialogType.OK);
			return;
		}

		// The recipient label must hold an unsigned integer, because Convert.ToUInt32 throws on
		// non-numeric text.
		GameManager.Friend.SendMail(System.Convert.ToUInt32(mPlayerid.text),mTitle.value,mContent.value);
		gameObject.SetActive(false);
	}

	public void Show(string id)
	{
		mTitle.value = string.Empty;
		mContent.value = string.Empty;
		mPlayerid.text = id;
		gameObject.SetActive(true);
	}
}
