/*
 * Defines the pieces of a win layout and their byte encoding. CardUnion is a typed group of three
 * values compared by value, and CardUnionListSet is a reusable pool of CardUnion lists that can
 * drop lists holding the same unions in any order. HuCardStruct writes four single-byte fields, a
 * 4-byte union count and then 4 bytes per CardUnion, and reads the same layout back.
 */
using System;
using System.Collections.Generic;

public class CardUnion {
	private int[] mUnion = new int[3];
	private HuCardUnionType mType = HuCardUnionType.NONE;
	
	public CardUnion() {
	}
	
	public int this[int i]{
		set {
			mUnion[i] = value;
		}
		get {
			return mUnion[i];
		}
	}
	
	public HuCardUnionType LinkType {
		get {
			return mType;
		}
		set {
			mType = value;
		}
	}
	
	/// <summary>
	/// One type byte followed by the three mUnion values, one byte each.
	/// </summary>
	public static int GetSize() {
		return 1 + 3;
	}
	
	/// <summary>
	/// Each value is cast to byte, so only values 0 to 255 survive a round trip; ReadFromBytes
	/// reads them back as unsigned.
	/// </summary>
	public void WriteToBytes(byte[] bytes, int nPos) {
		for(int i = 0; i < mUnion.Length; ++i) {
			bytes[nPos + 1 + i] = (byte)mUnion[i];
		}
		bytes[nPos] = (byte)((int)mType);
	}
	
	public void ReadFromBytes(byte[] bytes, int nPos) {
		mType = (HuCardUnionType)bytes[nPos];
		for(int i = 0; i < mUnion.Length; ++i) {
			mUnion[i] = bytes[nPos + 1 + i];
		}
	}
	
	public void Clear() {
		for(int i = 0; i < mUnion.Length; ++i) {
			mUnion[i] = 0;
		}
		mType = HuCardUnionType.NONE;
	}
	
	public override bool Equals (object obj)
	{
		if(obj is CardUnion && this == (CardUnion)obj) {
			return true;	
		}
		return false;
	}
	
	public override int GetHashCode ()
	{
		return mUnion.GetHashCode () ^ mType.GetHashCode();
	}

	
	/// <summary>
	/// Value equality over the type and all three entries in position, so unions holding the same
	/// values in another order differ; Equals relies on this operator.
	/// </summary>
	public static bool operator == (CardUnion u1, CardUnion u2) {
		if(u1.mType != u2.mType) {
			return false;
		}
		for(int i = 0; i < u1.mUnion.Length; ++i) {
			if(u1.mUnion[i] != u2.mUnion[i]) {
				return false;
			}
		}
		return true;
	}
	
	public static bool operator != (CardUnion u1, CardUnion u2) {
		if(u1.mType != u2.mType) {
			return true;
		}
		for(int i = 0; i < u1.mUnion.Length; ++i) {
			if(u1.mUnion[i] != u2.mUnion[i]) {
				return true;
			}
		}
		return false;
	}
}

/// <summary>
/// mCount lists are in use out of mCapacity allocated. Clear empties the used lists but keeps them,
/// and AddList allocates only when mCount passes mCapacity.
/// </summary>
internal class CardUnionListSet {
	private List<List<CardUnion>> mCardListList;
	private int mCapacity;
	private int mCount;
	
	public CardUnionListSet() {
		mCardListList = new List<List<CardUnion>>();
	}
	
	public List<CardUnion> this[int i] {
		get {
			return mCardListList[i];
		}
	}
	
	public int Count {
		get {
			return mCount;
		}
	}
	
	public void AddList() {
		++mCount;
		if(mCount > mCapacity) {
			AddCardList(mCount - mCapacity);
		}
	}
	
	public void Clear() {
		for(int i = 0; i < mCount; ++i) {
			mCardListList[i].Clear();
		}
		mCount = 0;
	}
	
	private void AddCardList(int count) {
		mCapacity += count;
		for(int i = 0; i < count; ++i) {
			mCardListList.Add(new List<CardUnion>());
		}
	}
	
	/// <summary>
	/// Order-insensitive match: each union of list1 must claim a distinct, not yet matched equal
	/// union of list2, so duplicates count, e.g. [A, A, B] and [A, B, B] differ.
	/// </summary>
	private bool IsListSame(List<CardUnion> list1, List<CardUnion> list2) {
		int count = list1.Count;
		if(count != list2.Count) {
			return false;
		}
		
		bool[] matched = new bool[count];
		for(int i = 0; i < count; ++i) {
			matched[i] = false;
		}
		
		for(int i = 0; i < count; ++i) {
			bool noMatch = true;
			for(int j = 0; j < count; ++j) {
				if(matched[j]) {
					continue;
				}
				if(list1[i] == list2[j]) {
					noMatch = false;
					matched[j] = true;
					break;
				}
			}
			
			if(noMatch) {
				return false;	
			}
		}
		return true;
	}
	
	/// <summary>
	/// Marks every later list equal to an earlier kept one, then compacts from the lowest removed
	/// index by swapping kept lists down. With four lists and list 1 removed, the order becomes 0,
	/// 2, 3, 1, and the removed list past newCount is cleared but stays pooled.
	/// </summary>
	public void RemoveSameList() {
		bool[] removed = new bool[mCount];
		for(int i = 0; i < mCount; ++i) {
			removed[i] = false;
		}
		
		int freeSlot = mCount;
		int newCount = mCount;
		
		for(int i = 0; i < mCount - 1; ++i) {
			if(removed[i]) {
				continue;
			}
			for(int j = i + 1; j < mCount; ++j) {
				if(IsListSame(mCardListList[i], mCardListList[j])) {
					if(freeSlot > j) {
						freeSlot = j;	
					}
					--newCount;
					removed[j] = true;
				}
			}
		}
		
		for(int i = freeSlot + 1; i < mCount; ++i) {
			if(!removed[i]) {
				List<CardUnion> tmpList = mCardListList[freeSlot];
				mCardListList[freeSlot] = mCardListList[i];
				mCardListList[i] = tmpList;	
				++freeSlot;
			}	
		}
		for(int i = newCount; i < mCount; ++i) {
			mCardListList[i].Clear();
		}
		mCount = newCount;
	}
}

//一种胡牌的结构
public class HuCardStruct {
	public int MainJing = -1;						//正牌（2个发财为-1）
	public int numHu;								//被几张牌胡
	public int[] Laizi = new int[2];				//癞子
	public List<CardUnion> mCardUnionList = new List<CardUnion>();	//胡牌后组合列表

	public HuCardStruct() {
	}
	
	public int GetSize() {
		// Valid after ReadFromBytes, since it uses the union list just filled.
		return 8 + mCardUnionList.Count * CardUnion.GetSize();
	}
	
	public void WriteToBytes(byte[] bytes, int nPos) {
		// A single byte; -1 is written as 255 and read back as -1.
		bytes[nPos] = (byte)MainJing;
		bytes[nPos + 1] = (byte)numHu;
		bytes[nPos + 2] = (byte)Laizi[0];
		bytes[nPos + 3] = (byte)Laizi[1];

		int count = mCardUnionList.Count;
		byte[] countBytes = BitConverter.GetBytes(count);
		Array.Copy(countBytes, 0, bytes, nPos + 4, 4);
		
		int size = CardUnion.GetSize();
		for(int i = 0; i < count; ++i) {
			mCardUnionList[i].WriteToBytes(bytes, nPos + 8 + i * size);
		}
	}
	
	public void ReadFromBytes(byte[] bytes, int nPos) {
		MainJing = (sbyte)bytes[nPos];
		numHu = bytes[nPos + 1];
		// Laizi bytes come back unsigned, so unlike MainJing a written -1 reads back as 255.
		Laizi[0] = bytes[nPos + 2];
		Laizi[1] = bytes[nPos + 3];
		
		int count = BitConverter.ToInt32(bytes, nPos + 4);
		mCardUnionList.Clear();
		int size = CardUnion.GetSize();
		for(int i = 0; i < count; ++i) {
			CardUnion union = new CardUnion();
			union.ReadFromBytes(bytes, nPos + 8 + i * size);
			mCardUnionList.Add(union);
		}
	}
}
