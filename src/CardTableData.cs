/*
 * Tracks a card table's current played card, the cards played before it and the remaining card
 * count, and pushes each change to an attached CardTableUI when one is set. PlayerOutCard moves
 * the previous current card into the played list, PlayerPeekCurCard takes the current card away,
 * and SetUI replays the stored state onto a newly attached UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardTableData
{
	private CardTableUI mUI = null;
	private List<int> mOutedCardList = new List<int>();
	/// <summary>
	/// -1 means there is no current card.
	/// </summary>
	private int mCurCard = -1;
	private uint mPlayerid;

	private int mRestCardNum;
	private int mTotalNum;
	
	private int CurCard
	{
		get 
		{
			return mCurCard;
		}

		set
		{
			mCurCard = value;
			if (mUI != null)
			{
				mUI.SetCurCard(mCurCard, mPlayerid);
			}
		}
	}

	public void SetTableInfo(int gameType)
	{
		switch (gameType) {
		case 0:
		case 1:
			mTotalNum = 110;
			break;
		case 2:
			mTotalNum = 111;
			break;
		case 3:
		case 4:
			mTotalNum = 112;
			break;
		case 5:
			mTotalNum = 112;
			break;
		default:
			break;
		}
		// Example: game type 0 gives 110 - 76 = 34; an unknown type keeps the previous total,
		// which is 0 on the first call, giving -76.
		mRestCardNum = mTotalNum - 76;
		ReduceRestCardNum(0);
	}
	
	/// <summary>
	/// Passing 0 just pushes the current count to the UI.
	/// </summary>
	public void ReduceRestCardNum(int num)
	{
		mRestCardNum -= num;
		if (mUI != null)
		{
			mUI.SetRestCardNum(mRestCardNum);
		}
	}

	public void SetUI(CardTableUI ui)
	{
		mUI = ui;
		if (mUI != null)
		{
			mUI.SetCurCard(mCurCard, mPlayerid);
			mUI.ResetOutedCard(mOutedCardList);
		}
	}

	public void PlayerOutCard(int nCardIndex, uint playerid)
	{
		if (CurCard != -1)
		{
			mOutedCardList.Add(CurCard);
		}
		mPlayerid = playerid;
		CurCard = nCardIndex;
	}

	public int PlayerPeekCurCard()
	{
		int card = CurCard;
		// Reset to -1 so the taken card is not moved into the played list by the next
		// PlayerOutCard.
		CurCard = -1;
		return card;
	}

	public int GetCurOutCard()
	{
		return CurCard;
	}

	public void Clear()
	{
		CurCard = -1;
		mOutedCardList.Clear();
		if (mUI != null)
		{
			mUI.ResetOutedCard(mOutedCardList);
		}
	}
}
