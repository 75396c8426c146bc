/*
 * Classifies and reorders a hand of card ids using model-level link tables read from
 * GameManager.CardDef, and answers which models count as jing, flower or laizi from a fixed
 * five-entry model list. A card id maps to its model by integer division by 5, and both
 * GroupedCard and AdjustCards work over 23 model buckets in three passes: complete three-model
 * links first, then links with exactly two present models, then leftovers. The win check is
 * delegated to a HuCardComputer, which Init creates and the constructor calls, and CheckHu and
 * GetHuCard both go through that one instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

internal class CardLogic {
	private HuCardComputer mHuComputer;							//胡牌计算器
	/// <summary>
	/// IsLinkLaizi reads the first three entries, IsHaveFlower reads all five and IsJing reads the
	/// first mNumJing, so the order of entries decides which test matches a model.
	/// </summary>
	private int[] mJingModel = new int[5]{20,18,21,12,17};		//三个红中和两个发财的索引（按照红中、红中、癞子(见上一层)、发财、发财的顺序排序）
	
	/// <summary>
	/// Defaults to 3, so IsJing starts out matching the same models as IsLinkLaizi.
	/// </summary>
	private int mNumJing = 3;
	//精类型
	public JingType mJingType {
		// Any value other than THREE_JING selects five; the getter reports THREE_JING only for
		// exactly 3, so a JingNum of 4 reads back as FIVE_JING.
		set {
			if(value == JingType.THREE_JING) {
				mNumJing = 3;
			}
			else {
				mNumJing = 5;
			}
		}
		get {
			if(mNumJing == 3) {
				return JingType.THREE_JING;
			}
			return JingType.FIVE_JING;
		}
	}
	public int JingNum {
		set {
			// Stored as given; IsJing reads this many entries of the five-entry mJingModel, so the
			// value must stay within 0 to 5.
			mNumJing = value;
		}
		get {
			return mNumJing;
		}
	}
	
	public int[] JingModel {
		get {
			return mJingModel;
		}
	}
	public CardLogic(){
		Init();
	}
	public void Init() {
		mHuComputer = new HuCardComputer();
	}

	//是否是精
	public bool IsJing(int nModel) {
		for(int i = 0; i < mNumJing; ++i) {
			if(mJingModel[i] == nModel) {
				return true;
			}
		}
		return false;
	}
	
	//是否是花
	public bool IsHaveFlower(int nModel){
		for(int i = 0; i < 5; ++i) {
			if(mJingModel[i] == nModel){
				return true;
			}
		}
		return false;
	}
	
	//是否是癞子
	public bool IsLinkLaizi(int nModel){
		for(int i = 0; i < 3; ++i) {
			if(mJingModel[i] == nModel) {
				return true;
			}
		}
		return false;
	}
	//对牌进行链分组
	public LinksFind GroupedCard(List<int>[] cardArray, bool IsFourGrouped) {
		LinksFind linksStruct = new LinksFind();
		
		//对LinkType配表，值为TRUE则需要排查，不等于TRUE则不需要排查
		bool[] cardModelLinkType = new bool[23];
		
		for(int i = 0; i < 23; ++i) {
			if(cardArray[i].Count > 0) {
				// With IsFourGrouped, a model holding four or more cards goes to m_Four and is
				// kept out of every link pass.
				if(IsFourGrouped && cardArray[i].Count >= 4) {
					cardModelLinkType[i] = false;
					if(linksStruct.m_Four == null) {
						linksStruct.m_Four = new List<int>();
					}
					linksStruct.m_Four.Add(i);
				}
				else {
					cardModelLinkType[i] = true;
				}
			}
			else {
				cardModelLinkType[i] = false;
			}
		}
		
		//查找3链
		for(int i = 0; i < 23; ++i) {
			if(cardModelLinkType[i] != true) {
				continue;
			}
			int[] linkIdex = GameManager.CardDef.mCardModel[i].mLinkIndex;
			
			if(linkIdex == null) {
				continue;
			}
			
			for(int j = 0; j < linkIdex.Length; ++j) {
				int linksIndex = linkIdex[j];
				bool isFindThreeLink = true;
				for(int k = 0; k < 3; ++k) {
					int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
					if(cardModelLinkType[modelIndex] != true) {
						isFindThreeLink = false;
						break;
					}
				}
				if(isFindThreeLink == false) {
					continue;
				}
				
				if(linksStruct.m_ThreeLinks == null) {
					linksStruct.m_ThreeLinks = new List<int>();	
				}
				//加牌并将不需要再排查的牌标记
				for(int k = 0; k < 3; ++k) {
					int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
					linksStruct.m_ThreeLinks.Add(modelIndex);
					cardModelLinkType[modelIndex] = false;
				}
				break;
			}
		}
		//找对链
		for(int i = 0; i < 23; ++i) {
			if(cardModelLinkType[i] != true) {
				continue;
			}
			int[] linkIdex = GameManager.CardDef.mCardModel[i].mLinkIndex;
			
			if(linkIdex == null) {
				continue;
			}
			
			for(int j = 0; j < linkIdex.Length; ++j) {
				int linksIndex = linkIdex[j];
				int matchCount = 0;
				for(int k = 0;k<3;++k) {
					int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
					if(cardModelLinkType[modelIndex] == true) {
						++matchCount;
					}
				}
				// Exactly two of the three link models must still be candidates; only those two
				// are added and cleared, so the missing model never appears in m_TwoLinks.
				if(matchCount == 2) {
					if(linksStruct.m_TwoLinks == null) {
						linksStruct.m_TwoLinks = new List<int>();	
					}
					
					for(int k = 0; k < 3; ++k) {
						int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
						if(cardModelLinkType[modelIndex] == true) {
							linksStruct.m_TwoLinks.Add(modelIndex);
							cardModelLinkType[modelIndex] = false;
						}
					}
					break;
				}
			}
		}
		
		// Whatever survived both link passes becomes m_NoneLinks, in ascending model order.
		for(int i = 0; i < 23; ++i) {
			if(cardModelLinkType[i] != true) {
				continue;
			}
			if(linksStruct.m_NoneLinks == null) {
				linksStruct.m_NoneLinks = new List<int>();	
			}
			linksStruct.m_NoneLinks.Add(i);	
		}
		return linksStruct;
	}
	
	/// <summary>
	/// Reorders cards in place: cards of complete three-model links first, then cards of two-model
	/// links, then leftovers. Each card moves to sortList exactly once, so the final copy fills
	/// every slot, and every id divided by 5 must fall in 0 to 22.
	/// </summary>
	public void AdjustCards(int[] cards){
		//List<int> [] 下标为model
		List<int>[] cardArray = new List<int>[23];
		for(int i = 0; i < 23; ++i) {
			cardArray[i] = new List<int>();
		}
		
		for(int i = 0;i < cards.Length; i++){
			// For example, card 37 falls in model 7.
			int modelIndex = cards[i] / 5;
			cardArray[modelIndex].Add(cards[i]);	
		}
		
		for(int i = 0; i < 23; ++i) {
			if(cardArray[i].Count > 1) {
				// The link passes copy each model's cards out in this ascending order.
				cardArray[i].Sort();
			}
		}
		List<int> sortList = new List<int>();
		
		//寻找3链（按模型）
		for(int i = 0; i < 23; ++i) {
			if(cardArray[i].Count == 0) {
				continue;
			}
			int[] linkIdex = GameManager.CardDef.mCardModel[i].mLinkIndex;
			
			if(linkIdex == null) {
				continue;
			}
			for(int j = 0; j < linkIdex.Length; ++j) {
				int linksIndex = linkIdex[j];
				bool isFindThreeLink = true;
				for(int k = 0; k < 3; ++k) {
					int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
					if(cardArray[modelIndex].Count == 0) {
						isFindThreeLink = false;
						break;
					}
				}
				if(isFindThreeLink == false) {
					continue;
				}
				// All cards of each linked model are moved, not one per model, and the bucket is
				// cleared so later passes skip it.
				for(int k = 0; k < 3; ++k) {
					int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
					for(int l = 0; l < cardArray[modelIndex].Count; ++l) {
						sortList.Add(cardArray[modelIndex][l]);
					}
					cardArray[modelIndex].Clear();
				}
				break;
			}
		}
		
		//寻找2链（按模型）
		for(int i = 0; i < 23; ++i) {
			if(cardArray[i].Count == 0) {
				continue;
			}
			int[] linkIdex = GameManager.CardDef.mCardModel[i].mLinkIndex;
			
			if(linkIdex == null) {
				continue;
			}
			for(int j = 0; j < linkIdex.Length; ++j) {
				int linksIndex = linkIdex[j];
				int linkMatchCount = 0;
				for(int k = 0; k < 3; ++k) {
					int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
					if(cardArray[modelIndex].Count > 0) {
						++linkMatchCount;
					}
				}
				
				if(linkMatchCount == 2) {
					for(int k = 0; k < 3; ++k) {
						int modelIndex = GameManager.CardDef.mCardLink[linksIndex].mModelIndex[k];
						int count = cardArray[modelIndex].Count;
						if(count > 0){
							for(int l = 0; l < count; ++l) {
								sortList.Add(cardArray[modelIndex][l]);
							}
							cardArray[modelIndex].Clear();
						}
					}
					break;
				}
			}
		}

		for(int i = 0; i < 23; ++i) {
			if(cardArray[i].Count == 0) {
				continue;
			}
			// Leftover models are emitted in model order, each with its cards reversed so the
			// largest id comes first.
			for(int j = cardArray[i].Count - 1; j >= 0; --j) {
				sortList.Add(cardArray[i][j]);
			}
		}
		
		//实质就是更新传进来的数组的顺序，没有用返回值是因为这个cards直接作为参数传到云端了
		for(int i = 0; i < cards.Length; ++i) {
			cards[i] = sortList[i];
		}
	}
	
	/// <summary>
	/// Both win calls use the HuCardComputer made by Init; calling Init again replaces it.
	/// </summary>
	public bool CheckHu(List<int>[] curCard, List<TongCard> tongList) {
		return mHuComputer.Check(curCard, tongList);
	}
	
	public HuCardStruct GetHuCard(){
		return mHuComputer.GetHuCard();
	}
	private void printCardArray(List<int>[] cardArray)
	{
		string dump = "CardArray \n";
		for(int i = 0;i < 23; i++)
		{
			if(cardArray[i].Count > 0)
			{
				dump += "model = ";
				dump += i;
				dump += " Num = ";
				dump += cardArray[i].Count;
				dump += "   Array:";
				for(int j = 0; j < cardArray[i].Count; j++)
				{
					dump += cardArray[i][j];
					dump += ",";
				}
				dump += "\n";
			}
		}
	}
	public void PrintCard(List<int> Card)
	{
		string dump = "Links-----";
		for(int i = 0; i<Card.Count; i++)
		{
			dump += Card[i];
			dump += ", ";
		}
	}
}
