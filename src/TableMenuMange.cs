/*
 * Handles the table menu buttons by id and shows or hides the reward icons; the reward data holds
 * this component while it is enabled.
 */
using UnityEngine;

public class TableMenuMange : MonoBehaviour
{
	public GameObject mSmallMenu;
	public GameObject mHosting;
	public GameObject mSmallReward;
	public ChatPanel mChat;

	public GameObject mIcon;
	public GameObject mIcon2;

	void OnEnable()
	{
		if (GameManager.RewardData != null) GameManager.RewardData.SetTableUI(this);
	}
	
	void OnDisable()
	{
		if (GameManager.RewardData != null) GameManager.RewardData.SetTableUI(null);
	}

	public void RewardIcon()
	{
		if (GameManager.RewardData.IsShowIcon())
		{	
			mIcon2.SetActive(true);
			mIcon.SetActive(true);
		}
		else
		{
			mIcon.SetActive(false);

			mIcon2.SetActive(false);
		}
	}
	
	public void OnWidgetClick(int ID)
	{
		// 0 opens the menu and 1 asks to leave. 3 and 7 show and hide the reward panel, 5 and 8
		// the chat, and 9 closes the menu. Unknown ids do nothing.
		switch (ID)
		{
		case 0:
			mSmallMenu.SetActive(true);
			break;
		case 1:
			GameManager.msRoomData.ReqLeaveTable();
			break;
		case 2:
			// Hosting turns on only during a game, and the menu closes whether or not it does.
			if (GameManager.MainPlayer != null && GameManager.MainPlayer.IsInGame)
			{
				GameManager.MainPlayer.AutoOutCard = true;
				mHosting.SetActive(true);
				
				mSmallMenu.SetActive(false);
			}
			else
			{
				GameManager.sGameFunctionMgr.Show("牌局未开始不能托管", MessageBox.DialogType.OK);
			}
			mSmallMenu.SetActive(false);
			break;
		case 3:
			
			mSmallReward.SetActive(true);
			mSmallMenu.SetActive(false);
			
			break;
		case 4:
			// Switching tables is refused while a game is in progress.
			if (GameManager.MainPlayer.IsInGame)
			{
				GameManager.sGameFunctionMgr.Show("正在游戏不能换桌", MessageBox.DialogType.OK);
			}
			else
			{
				GameManager.msRoomData.ReqSwitchTable();
			}
			
			break;
		case 5:
			mChat.Show();
			mSmallMenu.SetActive(false);
			break;
		case 6:
			if (GameManager.MainPlayer != null)
			{
				// Turning hosting off hides the hosting panel even when there is no main player.
				GameManager.MainPlayer.AutoOutCard = false;
			}
			mHosting.SetActive(false);
			break;
		case 7:
			mSmallReward.SetActive(false);
			break;
		case 8:
			mChat.Hide();
			break;
		case 9:
			mSmallMenu.SetActive(false);
			break;
		default:
			break;
		}
	}
}
