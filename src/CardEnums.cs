/// <summary>
/// Card model = card index / 5, the order of the deck's faces (CardDefine.mTotalCard).
/// </summary>
enum CardModelType
{
	SHANG, DA, REN, KE, ZHI, LI, KONG, JI, HUA, QIAN, ZI, TU,
	YI, SHI, ER, SI, LIU, JIU, WU, BA, SAN, QI, LAI_ZI,
}

enum g_cbCardIndex
{
	INDEX_CARD_INDEX_JING = 22,//赖子所在的模型
	MAX_INDEX = 23,//手牌按模型分组的数目
	INDEX_CARD_INDEX_BlACK_JOKER = 110,
	INDEX_CARD_INDEX_COLOR_JOKER = 111,
}

enum g_cbSameCardCount
{
	MAX_SAME_INDEX_NORMAL = 4,
	MAX_SAME_INDEX_JING = 4,
}

enum g_cbCardCount
{
	MAX_COUNT = 112,
}

enum SEX
{
	SEX_MALE = 0,
}
