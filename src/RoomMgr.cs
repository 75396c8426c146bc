/*
 * Room-selection screen with a big-room list and a small-room list. While enabled it registers
 * with GameManager.msRoomData, which can then call UpdateUI. Clicks on IDs 101–104 switch to the
 * small-room view, set the matching sprites and request that room. IDs 105 and 106 request a room
 * without changing the view. IDs 0–2 request a table and 30 requests quick entry.
 */
using UnityEngine;

public class RoomMgr : LibClickResponseWidget 
{
	public GameObject mBigroom;
	public GameObject mSmallroom;
	public UISprite mSmallRoomname;
	public UISprite mQuickStartRoom;
	public UILabel[] mBigRoomPlayerNum;
	public UILabel[] mSmallRoomPlayerNum;
	
	/// <summary>
	/// Always resets to the big-room view first. Registration is skipped if msRoomData does not
	/// exist yet.
	/// </summary>
	void OnEnable()
	{
		if(GameManager.msRoomData != null)
		{
			ReturnToMain();
			GameManager.msRoomData.SetUI(this);
		}
	}

	/// <summary>
	/// Unregisters so msRoomData stops calling into this screen while it is disabled.
	/// </summary>
	void OnDisable()
	{
		if(GameManager.msRoomData != null)
		{
			GameManager.msRoomData.SetUI(null);
		}
	}

	public void OnBackRoom()
	{
		mBigroom.SetActive(true);
		mSmallroom.SetActive(false);
	}
	
	/// <summary>
	/// Write-only. Maps room IDs 101–104 to a quick-start sprite. Any other value leaves qName
	/// empty, so the sprite name is cleared.
	/// </summary>
	public uint QuickRoomID
	{
		set
		{
			if(mQuickStartRoom == null)
			{
				return;
			}

			string qName = string.Empty;
			switch(value)
			{
			case 101:
				qName = "Text_quik_3J";
				break;
			case 102:
				qName = "Text_quik_5J";
				break;
			case 103:
				qName = "Text_quik_DB";
				break;
			case 104:
				qName = "Text_quik_SB";
				break;
			}
			mQuickStartRoom.spriteName = qName;
		}
	}
	
	/// <summary>
	/// For 101–104, UpdateUI runs after the view switch. It therefore fills the small-room labels,
	/// not the big-room counts.
	/// </summary>
	public override void OnWidgetClick (int ID)
	{
		switch (ID) 
		{
			case 101:
			mBigroom.SetActive(false);
			mSmallroom.SetActive(true);
			mSmallRoomname.spriteName = "Smallroom_3j";
			mQuickStartRoom.spriteName = "Text_quik_3J";
			GameManager.msRoomData.ReqEnterRoom((uint)ID);
			UpdateUI();
			break;
		case 102:
			mBigroom.SetActive(false);
			mSmallroom.SetActive(true);
			mSmallRoomname.spriteName = "Smallroom_5j";
			mQuickStartRoom.spriteName = "Text_quik_5J";
			GameManager.msRoomData.ReqEnterRoom((uint)ID);
			UpdateUI();
			break;
		case 103:
			mBigroom.SetActive(false);
			mSmallroom.SetActive(true);
			mSmallRoomname.spriteName = "Smallroom_db";
			mQuickStartRoom.spriteName = "Text_quik_DB";
			GameManager.msRoomData.ReqEnterRoom((uint)ID);
			UpdateUI();
			break;
		case 104:
			mBigroom.SetActive(false);
			mSmallroom.SetActive(true);
			mSmallRoomname.spriteName = "Smallroom_sb";
			mQuickStartRoom.spriteName = "Text_quik_SB";
			GameManager.msRoomData.ReqEnterRoom((uint)ID);
			UpdateUI();
			break;
		case 105:
			GameManager.msRoomData.ReqEnterRoom((uint)ID);
			break;
		case 106:
			GameManager.msRoomData.ReqEnterRoom((uint)ID);
			break;
		// IDs 0–2 are table indices inside the entered room and go straight to ReqEnterTable.
		case 0:
			GameManager.msRoomData.ReqEnterTable(ID);
			break;
		case 1:
			GameManager.msRoomData.ReqEnterTable(ID);
			break;
		case 2:
			GameManager.msRoomData.ReqEnterTable(ID);
			break;
		case 30:
			GameManager.msRoomData.ReqQuickEnterTable();
			break;
		}
	}
	
	/// <summary>
	/// The view that is active decides which label array is filled. The big view shows player
	/// counts for rooms 101–104. The small view shows counts for tables 0–2 in labels 0–2 and
	/// minimum money in labels 3–5.
	/// </summary>
	public void UpdateUI()
	{
		if(mBigroom.activeSelf == true)
		{
			mBigRoomPlayerNum[0].text = GameManager.msRoomData.GetRoomPlayernum(101).ToString();
			mBigRoomPlayerNum[1].text = GameManager.msRoomData.GetRoomPlayernum(102).ToString();
			mBigRoomPlayerNum[2].text = GameManager.msRoomData.GetRoomPlayernum(103).ToString();
			mBigRoomPlayerNum[3].text = GameManager.msRoomData.GetRoomPlayernum(104).ToString();
		}else
		{
			mSmallRoomPlayerNum[0].text = GameManager.msRoomData.GetRoomPlayernum(0).ToString() + "人在线";
			mSmallRoomPlayerNum[1].text = GameManager.msRoomData.GetRoomPlayernum(1).ToString() + "人在线";
			mSmallRoomPlayerNum[2].text = GameManager.msRoomData.GetRoomPlayernum(2).ToString() + "人在线";
			mSmallRoomPlayerNum[3].text = GameManager.msRoomData.GetRoomMinMoney (0).ToString() + "金币以上";
			mSmallRoomPlayerNum[4].text = GameManager.msRoomData.GetRoomMinMoney (1).ToString() + "金币以上";
			// The third minimum is shown in units of 10000: 50000 is displayed as "5万金币以上".
			mSmallRoomPlayerNum[5].text = (GameManager.msRoomData.GetRoomMinMoney (2)/10000).ToString() + "万金币以上";
		}
	}
	
	/// <summary>
	/// Same effect as OnBackRoom.
	/// </summary>
	public void ReturnToMain()
	{
		mBigroom.SetActive(true);
		mSmallroom.SetActive(false);
	}
}
