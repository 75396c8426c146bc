using UnityEngine;
using System.Collections.Generic;

internal enum CardType
{
	BLACK,//黑桃
	BLACKFLOWER,//梅花
	RED,//红桃
	JING,//方块
	FLOWERJING,//梅花方块
	LAIZI,//癞子
}

public struct LinksFind
{
	public List<int> m_Four;
	public List<int> m_ThreeLinks;
	public List<int> m_TwoLinks;
	public List<int> m_NoneLinks;
}

/// <summary>
/// Model point ids that follow this card id.
/// </summary>
internal struct CardModel
{
	//此牌ID的后继注的模型点id列表
	public int[] mLinkIndex;
}

/// <summary>
/// SoundMgr uses mModelIndex to index its card clip arrays, so each value must be a valid clip
/// index.
/// </summary>
internal struct CardShow
{
	//当前手中牌的Index
	//需要渲染最后面的四个字和标识
	public int mModelIndex;
	//牌的类型：梅花，黑桃，方块，红桃
	public CardType mType;
	//牌的值
	public string mName;
	//牌的大值
	public string mLName;
}

internal struct CardLink
{
	//混牌后，牌所能指向的牌
	public int[] mModelIndex;
}

public enum HuType
{
	PINGHU,//平胡
	ZIMO,//自摸
	DIANPAO,//点炮
	DIANPAOPOCHAN,//破铲点炮
	LOSS,//被点
	LOSSPOCHAN,//破铲被点
	HUANG,//流局
	RECEIVE = PINGHU,
}

/// <summary>
/// Explicit values, so the numbers stay fixed if members are reordered.
/// </summary>
internal enum JingType
{
	THREE_JING= 0,
	FIVE_JING = 1,
	NONE = THREE_JING,
}

public enum HuCardUnionType
{
	SINGLE,
	TWO,
	TWOLINK,
	THREE,
	THREELINK,
	ROOT,
	NONE,
}
