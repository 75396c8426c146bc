using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 牌桌中间的视图：当前打出的牌、已打出的牌和剩余牌数。启用时向 TableData 注册。
/// </summary>
public class CardTableUI : MonoBehaviour
{
	public CurOutCard mCurOutCard;
	public OutedCard mOutedCard;
	public UILabel mRestCardLabel;

	// 当前显示在中间的牌，-1 为没有
	private int mCurCard = -1;

	void OnEnable()
	{
		if (GameManager.TableData != null)
		{
			GameManager.TableData.SetUI(this);
		}
	}

	void OnDisable()
	{
		if (GameManager.TableData != null)
		{
			GameManager.TableData.SetUI(null);
		}
	}

	/// <summary>
	/// A new card pushes the one in the centre into the played list, as CardTableData.PlayerOutCard
	/// does; -1 (card taken by a meld, or cleared) just empties the centre.
	/// </summary>
	public void SetCurCard(int card, uint playerId)
	{
		if (card > -1 && mCurCard > -1)
		{
			mOutedCard.AddCard(mCurCard);
		}

		mCurCard = card;
		mCurOutCard.SetCard(card);
	}

	public void ResetOutedCard(List<int> outedCards)
	{
		mOutedCard.Clear();
		for (int i = 0; i < outedCards.Count; ++i)
		{
			mOutedCard.AddCard(outedCards[i]);
		}
	}

	public void SetRestCardNum(int num)
	{
		mRestCardLabel.text = num.ToString();
	}
}

/// <summary>
/// One column of played cards (component of OutedCard's CardGroupPrefab).
/// </summary>
public class CardGroup : MonoBehaviour
{
	public UISprite[] mCardSprites;

	private int mCount = 0;

	public bool IsMayAdd()
	{
		return mCount < mCardSprites.Length;
	}

	public void AddCard(int cardIndex)
	{
		// 第一张牌时先隐藏所有位置，新建的列不依赖预制体的初始状态
		if (mCount == 0)
		{
			Clear();
		}

		mCardSprites[mCount].spriteName = TableViewUtil.CardName(cardIndex);
		mCardSprites[mCount].gameObject.SetActive(true);
		mCount++;
	}

	public void Clear()
	{
		for (int i = 0; i < mCardSprites.Length; ++i)
		{
			mCardSprites[i].gameObject.SetActive(false);
		}
		mCount = 0;
	}
}
