using UnityEngine;

/// <summary>
/// The broadcast line of the lobby: shows the latest line of GameManager.msGlobalMsgData.
/// </summary>
public class GlobalMsgUI : MonoBehaviour
{
	public UILabel mMessageText;

	void OnEnable()
	{
		if (GameManager.msGlobalMsgData != null)
		{
			GameManager.msGlobalMsgData.SetUI(this);
		}
	}

	void OnDisable()
	{
		if (GameManager.msGlobalMsgData != null)
		{
			GameManager.msGlobalMsgData.SetUI(null);
		}
	}

	public void UpdateUI()
	{
		mMessageText.text = string.Join("\n", GameManager.msGlobalMsgData.GetMsgList());
	}
}

/// <summary>
/// A player's details, opened from a friend or friend-request row.
/// </summary>
public class FriendItemDetailUI : MonoBehaviour
{
	public UILabel mIDLabel;
	public UILabel mNameLabel;
	public UILabel mSexLabel;
	public UILabel mTitleLabel;
	public UILabel mWinRatioLabel;
	public UISprite mHeadImage;

	public void Show(int playerId, string playerName, int sex, int title, int winratio, int headIndex)
	{
		mIDLabel.text = playerId.ToString();
		mNameLabel.text = playerName;
		mSexLabel.text = sex == 0 ? "男" : "女";
		mTitleLabel.text = PlayerData.sTitleString[title];
		mWinRatioLabel.text = winratio.ToString() + "%";
		mHeadImage.spriteName = "H" + sex.ToString() + (headIndex + 1).ToString();
		gameObject.SetActive(true);
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}

/// <summary>
/// The mail reader.
/// </summary>
public class FriendEmailDetail : MonoBehaviour
{
	public UILabel mFromLabel;
	public UILabel mTitleLabel;
	public UILabel mContentLabel;

	public void Show(MessageInfo info)
	{
		mFromLabel.text = info.playerName;
		mTitleLabel.text = info.title;
		mContentLabel.text = info.content;
		gameObject.SetActive(true);
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}

/// <summary>
/// A help page: one child object per page, the one shown is active.
/// </summary>
public class HelpDetail : MonoBehaviour
{
	public GameObject[] mPages;

	public void Show(int page)
	{
		for (int i = 0; i < mPages.Length; ++i)
		{
			mPages[i].SetActive(i == page);
		}
		gameObject.SetActive(true);
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
