/*
 * Fills a player info panel for seat 0, 1 or 2 and offers to add that player as a friend. The show
 * ids double as the seat indexes passed to ShowInfo. ShowInfo remembers the seat, so AddFriend,
 * run from the confirm dialog, targets the last player shown.
 */
using UnityEngine;

public class TablePlayerInfo : LibClickResponseWidget
{
	public GameObject mFriendInfo;
	public UILabel mNamelable;
	public UILabel mSexlable;
	public UILabel mTitlelable;
	public UILabel mWinlable;
	public UISprite mHeadImage;

	public UILabel mMoneylabel0;
	public UILabel mMoneylabel;
	public GameObject[] mBtn;

	private int mIndex = 0;

	public void OnInfoShow(int ID)
	{
		switch (ID)
		{
		case 0://自己的
			// Only the own panel shows real money. It hides the second button and centres the
			// first at x 0, while ids 1 and 2 hide the money and place the first button at -125
			// beside the second.
			mMoneylabel0.gameObject.SetActive(true);
			mMoneylabel.gameObject.SetActive(false);
			mMoneylabel0.text = GameManager.MainPlayer.GameMoney.ToString();
			ShowInfo(0);
			mBtn[1].SetActive(false);
			Vector3 selfBtnPos = mBtn[0].transform.localPosition;
			selfBtnPos.x = 0f;
			mBtn[0].transform.localPosition = selfBtnPos;
			break;
		case 1://好友
			mMoneylabel0.gameObject.SetActive(false);
			mMoneylabel.gameObject.SetActive(true);
			mMoneylabel.text = "无法查看";
			ShowInfo(1);
			mBtn[0].SetActive(true);
			mBtn[1].SetActive(true);
			Vector3 friendBtnPos = mBtn[0].transform.localPosition;
			friendBtnPos.x = -125f;
			mBtn[0].transform.localPosition = friendBtnPos;
			break;
		case 2://非好友
			mMoneylabel0.gameObject.SetActive(false);
			mMoneylabel.gameObject.SetActive(true);
			mMoneylabel.text = "无法查看";

			mBtn[0].SetActive(true);
			mBtn[1].SetActive(true);
			Vector3 strangerBtnPos = mBtn[0].transform.localPosition;
			strangerBtnPos.x = -125f;
			mBtn[0].transform.localPosition = strangerBtnPos;

			ShowInfo(2);
			break;
		case 3://加好友
			// AddFriend is handed to the OK/cancel dialog as its callback, and the info panel
			// closes at once.
			GameManager.sGameFunctionMgr.Show("是否添加对方为好友！", MessageBox.DialogType.OKCANCEL, AddFriend);
			mFriendInfo.SetActive(false);
			break;
		case 4://取消
			mFriendInfo.SetActive(false);
			break;
		default:
			break;
		}
	}

	private void AddFriend()
	{
		GameManager.Friend.AddFriend(System.Convert.ToInt32(GameManager.PlayerMgr.GetPlayer(mIndex).PlayerID));
	}
	

	private void ShowInfo(int Index)
	{
		mIndex = Index;
		mNamelable.text = GameManager.PlayerMgr.GetPlayer(Index).PlayerName;

		// Sex 0 shows as male and any other value as female. The head sprite is "H" plus sex plus
		// index+1, so sex 0 with index 4 gives "H05".
		if (GameManager.PlayerMgr.GetPlayer(Index).Sex == 0)
		{
			mSexlable.text = "男";
		}
		else
		{
			mSexlable.text = "女";
		}
		mTitlelable.text = PlayerData.sTitleString[GameManager.PlayerMgr.GetPlayer(Index).Title];
		mWinlable.text = GameManager.PlayerMgr.GetPlayer(Index).Winratio.ToString() + "%";
		mHeadImage.spriteName = "H" + GameManager.PlayerMgr.GetPlayer(Index).Sex.ToString() + (GameManager.PlayerMgr.GetPlayer(Index).HeadIndex + 1).ToString();
		mFriendInfo.SetActive(true);
		
	}
}
