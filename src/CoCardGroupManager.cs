using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// The local hand: one column per model (card / 5, column 22 holds the wild cards), each sorted,
/// shown on a label, one line per column. A click on a hand card calls SelectCard.
/// </summary>
public class CoCardGroupManager : MonoBehaviour
{
	public UILabel mHandLabel;

	// 手牌，按模型分列
	private List<List<int>> mColumns = new List<List<int>>();
	// 选中的牌，-1 为没有选中
	private int mSelectCard = -1;

	public void ResetCardGroup(List<int>[] curCardArray)
	{
		mColumns.Clear();
		for (int i = 0; i < curCardArray.Length; ++i)
		{
			if (curCardArray[i].Count > 0)
			{
				mColumns.Add(new List<int>(curCardArray[i]));
			}
		}

		if (!HasCard(mSelectCard))
		{
			mSelectCard = -1;
		}
		RefreshLabel();
	}

	public void AddCard(int cardIndex)
	{
		int model = cardIndex / 5;
		int i = 0;
		while (i < mColumns.Count && mColumns[i][0] / 5 < model)
		{
			++i;
		}

		if (i < mColumns.Count && mColumns[i][0] / 5 == model)
		{
			mColumns[i].Add(cardIndex);
			mColumns[i].Sort();
		}
		else
		{
			mColumns.Insert(i, new List<int>() { cardIndex });
		}
		RefreshLabel();
	}

	public void RemoveCard(int card)
	{
		RemoveOne(card);
		RefreshLabel();
	}

	/// <summary>
	/// Cards not in the hand (table cards of a KAIFAN, ADDFAN or DOUBLETONG) are skipped.
	/// </summary>
	public void RemoveCards(List<int> cards)
	{
		for (int i = 0; i < cards.Count; ++i)
		{
			RemoveOne(cards[i]);
		}
		RefreshLabel();
	}

	public void ClearGroup()
	{
		mColumns.Clear();
		mSelectCard = -1;
		RefreshLabel();
	}

	public void Clear()
	{
		ClearGroup();
	}

	/// <summary>
	/// The selected card, or -1 when nothing is selected. The selection stays until the card leaves
	/// the hand.
	/// </summary>
	public int PeekSelectCard()
	{
		return mSelectCard;
	}

	public void SelectCard(int card)
	{
		if (HasCard(card))
		{
			mSelectCard = card;
			RefreshLabel();
		}
	}

	private bool HasCard(int card)
	{
		for (int i = 0; i < mColumns.Count; ++i)
		{
			if (mColumns[i].Contains(card))
			{
				return true;
			}
		}
		return false;
	}

	private void RemoveOne(int card)
	{
		for (int i = 0; i < mColumns.Count; ++i)
		{
			if (mColumns[i].Remove(card))
			{
				if (mColumns[i].Count == 0)
				{
					mColumns.RemoveAt(i);
				}
				break;
			}
		}

		if (card == mSelectCard)
		{
			mSelectCard = -1;
		}
	}

	// 每列一行，例如 "Shang(0) Shang(3)"，选中的牌加方括号
	private void RefreshLabel()
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < mColumns.Count; ++i)
		{
			for (int j = 0; j < mColumns[i].Count; ++j)
			{
				int card = mColumns[i][j];
				string name = TableViewUtil.CardName(card) + "(" + card + ")";
				if (j > 0)
				{
					sb.Append(' ');
				}
				sb.Append(card == mSelectCard ? "[" + name + "]" : name);
			}
			sb.Append('\n');
		}
		mHandLabel.text = sb.ToString();
	}
}
