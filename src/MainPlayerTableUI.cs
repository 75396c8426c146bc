/*
 * Drives the local player's table panel. It registers with the main player while enabled, formats
 * the money, game type and base rate labels, and opens the tong, hu, swap and result panels. It
 * forwards hand changes to the card group manager and turns the out-card button press into a play
 * request. Update adds frame time to the player's game time only during a game.
 */
using UnityEngine;
using System.Collections.Generic;
using NetWork;

public class MainPlayerTableUI : MonoBehaviour
{
	public CoCardGroupManager mCardGroupMgr;

	public TongPanel mSelectTongPanel;
	public HuPanel mHuCardPanel;
	public QingHuPanel mQingHuPanel;
	public SwapTongPanel mSwapTongPanel;
	
	public ClickEnableWidget mOutCardButton;
	
	public UILabel mMoneyLabel;
	
	public UILabel mGameTypeLabel;

	public UILabel mBaseMoneyLabel;

	public GameObject mDoubleBtn;
	private bool IsUseDoule = false;
	public GameObject mHostingPanel;

	private float money;
	public UILabel mPersonalRoomId;
	private uint persaonalRoomId = 0;

	void Awake()
	{
		// Clicks on the out-card widget are delivered by name to OnClickResponse, so renaming that
		// method breaks the button.
		mOutCardButton.eventReceiver = gameObject;
		mOutCardButton.functionName = "OnClickResponse";
	}

	void OnEnable()
	{
		if (GameManager.MainPlayer != null)
		{
			GameManager.MainPlayer.SetAvatarPlayerUI(this);
		}
	}

	void OnDisable()
	{
		if (GameManager.MainPlayer != null)
		{
			GameManager.MainPlayer.SetAvatarPlayerUI(null);
		}
	}

	public bool Double
	{
		get
		{
			return IsUseDoule;
		}
		set
		{
			// Turning it on shows the button unless it was already on; the getter returns the last value set.
			if (value)
			{
				if (!IsUseDoule)
				{
					mDoubleBtn.SetActive(true);
				}
			}
			else
			{
				mDoubleBtn.SetActive(false);
			}
			IsUseDoule = value;
		}
	}

	public uint PersonalRoomId
	{
		get
		{
			return persaonalRoomId;
		}
		set
		{
			persaonalRoomId = value;
			// The room id label is shown only in room 106; in other rooms the value is stored but
			// the label keeps its current visibility.
			if (GameManager.msRoomData.GetCurrentRoomId() == 106)
			{
				mPersonalRoomId.gameObject.SetActive(true);
				mPersonalRoomId.text = "房间ID号\r\n" + persaonalRoomId.ToString();
				print("id" + value);
			}
		}
	}

	public uint GameMoney
	{
		set
		{
			money = value;
			// Values are divided before display, e.g. 25000 shows as "2.5万" and 250000000 as "2.5亿".
			if (money > 100000000f)
			{
				money /= 100000000;
				mMoneyLabel.text = money.ToString("F1") + "亿";
			}
			else if (money > 10000f)
			{
				money /= 10000;
				mMoneyLabel.text = money.ToString("F1") + "万";
			}
			else
			{
				mMoneyLabel.text = money.ToString();
			}
			
		}
	}
	
	public uint GameType
	{
		set
		{
			switch (value)
			{
			case 0:
				mGameTypeLabel.text = "三精花牌";
				break;
			case 1:
				mGameTypeLabel.text = "五精花牌";
				break;
			case 2:
				mGameTypeLabel.text = "单别花牌";
				break;
			case 3:
				mGameTypeLabel.text = "双别花牌";
				break;
			default:
				mGameTypeLabel.text = string.Empty;
				break;
			}
		}
	}

	public uint BaseMoney
	{
		set
		{
			// Integer division truncates, so 15000 shows as "1万" and 9999 as "9999".
			if (value >= 10000)
			{
				mBaseMoneyLabel.text = "倍率: " + (value / 10000).ToString() + "万";
			}
			else
			{
				mBaseMoneyLabel.text = "倍率: " + value.ToString();
			}
		}
	}

	public void HideHosting()
	{
		mHostingPanel.SetActive(false);
	}
	
	public void ShowOutCardButton(bool bShow)
	{
		mOutCardButton.Show(bShow);
		
		// Showing the out-card button also closes the tong and hu choice panels.
		if (bShow)
		{
			mSelectTongPanel.Hide();
			mHuCardPanel.Hide();
		}
	}
	
	public void TriggleTongPanel(int nCurCard, List<TongCard> listTong, float fShowTime = 19.5f)
	{
		// Hides the swap panel, then shows the tong choice with its countdown before filling it
		// with the current card and candidate tongs.
		mSwapTongPanel.Hide();
		mSelectTongPanel.Show(fShowTime);
		mSelectTongPanel.SetGroup(nCurCard, listTong);
	}
	
	public void TriggleHuPanel(HuCardStruct huStruct, List<TongCard> listTong, float fWaitTime = 19.0f)
	{
		mSwapTongPanel.Hide();
		mHuCardPanel.Show(fWaitTime);
		mHuCardPanel.Reset(huStruct, listTong);
	}
	
	public void TriggleQingHuPanel(QingHu hu)
	{
		mQingHuPanel.Show();
		
		if (GameManager.MainPlayer.GameMoney > 100000)
		{
			// Integer Random.Range excludes its upper bound, so it returns 1 to 10 and the hint
			// appears for 2 of the 10 values when money is above 100000.
			if (Random.Range(1, 11) < 3)
			{
				GameManager.sGameFunctionMgr.Show("您的金币数量大于10万，可以参加\"抢奖券赛\"或\"血战一场\"比赛，奖励更丰厚哦！", MessageBox.DialogType.OK);
			}
		}
		
		mQingHuPanel.ResetData(hu);
	}
	
	public void TriggleHuangPanel(List<PlayerHuData> playerData)
	{
		mQingHuPanel.Show();
		mQingHuPanel.ResetData(playerData);
	}
	

	public void ResetCardGroup(List<int>[] CurCardArray)
	{
		mCardGroupMgr.ResetCardGroup(CurCardArray);
	}
	
	public void ClearGroup()
	{
		mCardGroupMgr.ClearGroup();
	}
	
	public void RemoveCards(List<int> cards)
	{
		mCardGroupMgr.RemoveCards(cards);
	}
	
	public void RemoveCard(int card)
	{
		mCardGroupMgr.RemoveCard(card);
	}
	
	public void OnClickResponse(int id)
	{
		// Only id 1 is handled. The selected card is played only if it is 0 to 109, and the button
		// is hidden after sending. 110 and 111 get their own refusal message, and any other value
		// asks the player to select a card.
		if (id == 1)
		{
			int card = mCardGroupMgr.PeekSelectCard();
			if (card > -1 && card < 110)
			{
				GameManager.MainPlayer.OutCard(card);
				mOutCardButton.Show(false);
			}
			else
			{
				if ((card == 110) || (card == 111))
				{
					GameManager.sGameFunctionMgr.Show("不能打出赖子", MessageBox.DialogType.OK);
				}
				else
				{
					GameManager.sGameFunctionMgr.Show("请点击选择要出的牌", MessageBox.DialogType.OK);
				}
			}
		}
	}

	// Swap tong region
	public void SwapTong()
	{
		// Builds the swap request from the message id and this account's id, then serializes it
		// and sends the whole buffer.
		MSG_CLIENT2CENTER_REQSWAPTONG msg = new MSG_CLIENT2CENTER_REQSWAPTONG();
		msg.mId = (uint)MSG_ENUM.CLIENT2CENTER_REQSWAPTONG;
		msg.mAccid = Net.msInstance.GetAccID();

		byte[] buffer = msg.ToBytes();
		Net.msInstance.SendMessage(buffer, buffer.Length);
	}

	public void TriggleSwapTongPanel(List<TongCard> listTong, int mode)
	{
		mSwapTongPanel.Show();
		mSwapTongPanel.SetGroup(mode, listTong);
	}
	// Swap tong region end
	// The ready button, and mDoubleBtn: ready with the double card.
	public void OnReadyClick()
	{
		GameManager.MainPlayer.NotifyReady(false);
	}

	public void OnDoubleClick()
	{
		GameManager.MainPlayer.NotifyReady(true);
	}

	public void AddCard(int cardIndex)
	{
		mCardGroupMgr.AddCard(cardIndex);
	}

	public void Reset()
	{
		mCardGroupMgr.Clear();
		mHuCardPanel.Hide();
		mSelectTongPanel.Hide();
		mOutCardButton.Show(false);
		// The double button is offered only when the player owns at least one double card and the
		// room is not 105.
		if (GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard > 0 && GameManager.msRoomData.GetCurrentRoomId() != 105)
		{
			mDoubleBtn.SetActive(true);
		}
		else
		{
			mDoubleBtn.SetActive(false);
		}
	}
	
	public void Update()
	{
		// Time is added frame by frame through deltaTime, and only while a main player exists and
		// is in a game.
		if (GameManager.MainPlayer != null && GameManager.MainPlayer.IsInGame)
		{
			GameManager.msPlayerData.AddGameTime(Time.deltaTime);
		}
	}
}
