/*
 * Decodes a win result from a byte stream and looks up the winning player's hu type among the
 * decoded player records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QingHu {
	public UInt32 WinPlayerID;						//赢家ID
	public int PoNum;								//破花数目
	public int LastCard;							//剩余一张牌由谁得到
	public int Reward;								//此牌赔率
	public List<PlayerHuData> mPlayerData = new List<PlayerHuData>();	//玩家的牌
	public List<TongCard> mCardTongList = new List<TongCard>();			//桌面的所有通牌和对应的番数
	public HuCardStruct mHuStruct = new HuCardStruct();					//赢取牌的分组组合
	
	public QingHu() {
	}
	
	/// <summary>
	/// Returns the hu type of the mPlayerData entry whose id equals WinPlayerID, or LOSS when none
	/// matches, as before ReadFromBytes has filled the list.
	/// </summary>
	public HuType GetHuType() {
		for(int i = 0; i < mPlayerData.Count; ++i) {
			if(mPlayerData[i].mPlayerID == WinPlayerID) {
				return mPlayerData[i].mHuType;
			}
		}
		return HuType.LOSS;
	}

	//从字节流中读取信息
	public void ReadFromBytes(byte[] bytes, int nPos) {
		int count = BitConverter.ToInt32(bytes, nPos);
		nPos += 4;

		int size = PlayerHuData.GetSize();
		mPlayerData.Clear();
		for(int i = 0; i < count; ++i) {
			PlayerHuData playerData = new PlayerHuData();
			playerData.ReadFromBytes(bytes, nPos);
			nPos += size;
			mPlayerData.Add(playerData);
		}

		count = BitConverter.ToInt32(bytes, nPos);
		nPos += 4;
		
		size = TongCard.GetSize();
		mCardTongList.Clear();
		for(int i = 0; i < count; ++i) {
			TongCard card = new TongCard();
			card.ReadFromBytes(bytes, nPos, true);
			nPos += size;
			mCardTongList.Add(card);
		}
		
		mHuStruct.ReadFromBytes(bytes, nPos);
		// Must come after the read, because the struct's size depends on the union count it just
		// decoded.
		nPos += mHuStruct.GetSize();
		
		WinPlayerID = BitConverter.ToUInt32(bytes, nPos);
		PoNum = BitConverter.ToInt32(bytes, nPos + 4);
		LastCard = BitConverter.ToInt32(bytes, nPos + 8);
		Reward = BitConverter.ToInt32(bytes, nPos + 12);
	}
}
