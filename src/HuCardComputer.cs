using System;
using System.Collections.Generic;

/// <summary>
/// The win rule (hu) of the hand: every card in it falls into exactly one union, any number of
/// THREE (three cards of one model) or THREELINK (one card of each model of a link triple), and
/// exactly one TWO (two cards of one model). A wild card (110/111) fills any slot whose model
/// CardLogic.IsLinkLaizi accepts. Melds are complete already and are not checked. The first
/// arrangement found is kept for GetHuCard.
/// </summary>
public class HuCardComputer
{
	private const int WILD_MODEL = (int)g_cbCardIndex.INDEX_CARD_INDEX_JING;
	private const int WILD_FIRST = (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER;

	// A union placed during the search: the model of each slot and whether a wild card fills it.
	private class Part
	{
		public HuCardUnionType mType;
		public int mSize;
		public int mLow;										//lowest held model when it was placed
		public int[] mModel;
		public bool[] mWild = new bool[3];

		public Part(HuCardUnionType type, int size, int m0, int m1, int m2)
		{
			mType = type;
			mSize = size;
			mModel = new int[3] { m0, m1, m2 };
		}

		public Part Copy()
		{
			Part part = new Part(mType, mSize, mModel[0], mModel[1], mModel[2]);
			part.mLow = mLow;
			Array.Copy(mWild, part.mWild, 3);
			return part;
		}

		public int CompareTo(Part other)
		{
			if(mType != other.mType)
			{
				return mType.CompareTo(other.mType);
			}
			for(int i = 0; i < 3; ++i)
			{
				if(mModel[i] != other.mModel[i])
				{
					return mModel[i].CompareTo(other.mModel[i]);
				}
			}
			for(int i = 0; i < 3; ++i)
			{
				if(mWild[i] != other.mWild[i])
				{
					return mWild[i].CompareTo(other.mWild[i]);
				}
			}
			return 0;
		}
	}

	private HuCardStruct mHuCard = new HuCardStruct();			//last successful result
	private CardUnionListSet mCandidates = new CardUnionListSet();
	private List<int>[] mHand;
	private int[] mLeft = new int[WILD_MODEL + 1];				//cards not yet placed, per model
	private bool mHavePair;
	private List<Part> mParts = new List<Part>();
	private int[] mFirstLaizi = new int[2];

	public HuCardComputer()
	{
	}

	public bool Check(List<int>[] curCard, List<TongCard> tongList)
	{
		int total = 0;
		for(int m = 0; m <= WILD_MODEL; ++m)
		{
			mLeft[m] = curCard[m].Count;
			total += mLeft[m];
		}
		if(total % 3 != 2)
		{
			return false;
		}

		mHand = curCard;
		mHavePair = false;
		mFirstLaizi[0] = 0;
		mFirstLaizi[1] = 0;
		mParts.Clear();
		mCandidates.Clear();
		Search();
		mHand = null;
		if(mCandidates.Count == 0)
		{
			return false;
		}
		mCandidates.RemoveSameList();

		// RemoveSameList never moves the first list, so mFirstLaizi still belongs to it.
		HuCardStruct huCard = new HuCardStruct();
		List<CardUnion> unions = mCandidates[0];
		for(int i = 0; i < unions.Count; ++i)
		{
			CardUnion union = new CardUnion();
			union.LinkType = unions[i].LinkType;
			for(int k = 0; k < 3; ++k)
			{
				union[k] = unions[i][k];
			}
			huCard.mCardUnionList.Add(union);
		}
		for(int i = 0; i < curCard[WILD_MODEL].Count; ++i)
		{
			int card = curCard[WILD_MODEL][i];
			huCard.Laizi[card - WILD_FIRST] = mFirstLaizi[card - WILD_FIRST];
			GameManager.CardDef.SetCardModel(card, mFirstLaizi[card - WILD_FIRST]);
		}
		mHuCard = huCard;
		return true;
	}

	public HuCardStruct GetHuCard()
	{
		return mHuCard;
	}

	// Places the lowest model still held: each of its cards belongs to a union that contains it.
	private void Search()
	{
		int low = 0;
		while(low < WILD_MODEL && mLeft[low] == 0)
		{
			++low;
		}

		if(low == WILD_MODEL)
		{
			if(mLeft[WILD_MODEL] == 0 && mHavePair)
			{
				Record();
			}
			else if(mLeft[WILD_MODEL] == 2 && !mHavePair)
			{
				// Two wild cards left over form the pair. Any wild model would do; the first is recorded.
				int model = GameManager.CardLog.JingModel[0];
				Part part = new Part(HuCardUnionType.TWO, 2, model, model, -1);
				part.mWild[0] = true;
				part.mWild[1] = true;
				mParts.Add(part);
				Record();
				mParts.RemoveAt(mParts.Count - 1);
			}
			return;
		}

		Place(new Part(HuCardUnionType.THREE, 3, low, low, low), 0, low);
		if(!mHavePair)
		{
			Place(new Part(HuCardUnionType.TWO, 2, low, low, -1), 0, low);
		}
		int[] links = GameManager.CardDef.mCardModel[low].mLinkIndex;
		if(links != null)
		{
			for(int i = 0; i < links.Length; ++i)
			{
				int[] models = (int[])GameManager.CardDef.mCardLink[links[i]].mModelIndex.Clone();
				Array.Sort(models);
				Place(new Part(HuCardUnionType.THREELINK, 3, models[0], models[1], models[2]), 0, low);
			}
		}
	}

	// Fills slot by slot with a held card of the slot's model or with a wild card. The card of the
	// lowest model is always a held one. In a same-model union the held cards come before the wild
	// ones, so each mix is tried only once.
	private void Place(Part part, int slot, int low)
	{
		if(slot == part.mSize)
		{
			// Unions of the same lowest model are placed in sorted order, so each arrangement is
			// reached only once.
			if(mParts.Count > 0 && mParts[mParts.Count - 1].mLow == low && part.CompareTo(mParts[mParts.Count - 1]) < 0)
			{
				return;
			}
			part.mLow = low;
			bool havePair = mHavePair;
			mHavePair = mHavePair || part.mType == HuCardUnionType.TWO;
			mParts.Add(part.Copy());
			Search();
			mParts.RemoveAt(mParts.Count - 1);
			mHavePair = havePair;
			return;
		}

		int model = part.mModel[slot];
		bool sameModel = part.mType != HuCardUnionType.THREELINK;
		bool mustHold = sameModel ? slot == 0 : model == low;
		if(mLeft[model] > 0 && !(sameModel && slot > 0 && part.mWild[slot - 1]))
		{
			--mLeft[model];
			part.mWild[slot] = false;
			Place(part, slot + 1, low);
			++mLeft[model];
		}
		if(!mustHold && mLeft[WILD_MODEL] > 0 && GameManager.CardLog.IsLinkLaizi(model))
		{
			--mLeft[WILD_MODEL];
			part.mWild[slot] = true;
			Place(part, slot + 1, low);
			part.mWild[slot] = false;
			++mLeft[WILD_MODEL];
		}
	}

	// Turns the placed unions into card indices. Unions are sorted first and each model hands out its
	// cards in ascending order, so equal arrangements give equal lists for RemoveSameList.
	private void Record()
	{
		List<Part> parts = new List<Part>(mParts);
		parts.Sort((a, b) => a.CompareTo(b));
		int[] next = new int[WILD_MODEL + 1];
		bool first = mCandidates.Count == 0;

		mCandidates.AddList();
		List<CardUnion> unions = mCandidates[mCandidates.Count - 1];
		for(int i = 0; i < parts.Count; ++i)
		{
			int[] cards = new int[parts[i].mSize];
			for(int k = 0; k < parts[i].mSize; ++k)
			{
				int model = parts[i].mWild[k] ? WILD_MODEL : parts[i].mModel[k];
				cards[k] = mHand[model][next[model]++];
				if(first && parts[i].mWild[k])
				{
					mFirstLaizi[cards[k] - WILD_FIRST] = parts[i].mModel[k];
				}
			}
			Array.Sort(cards);

			CardUnion union = new CardUnion();
			union.LinkType = parts[i].mType;
			for(int k = 0; k < cards.Length; ++k)
			{
				union[k] = cards[k];
			}
			unions.Add(union);
		}
	}
}
