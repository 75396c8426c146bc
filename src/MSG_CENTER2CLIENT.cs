/*
 * Declares byte-packed message layouts the center server sends to the client: room leave and enter
 * results, per-game money, player counters and reward targets. Pack = 1 with sequential layout
 * keeps fields in declared order with no padding bytes between them. Every message struct starts
 * with mId and mAccId. DayBattleInfo has no layout attribute and holds one day's battle record.
 */
using System.Runtime.InteropServices;

/*离开房间*/
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct MSG_CENTER2CLIENT_LEAVE_ROOM_RESULT
{
	/// <summary>
	/// Message type ID, followed by the account the message concerns.
	/// </summary>
	public uint mId;
	public uint mAccId;
	//结果
	/*
	 * 1为成功退出
	 * 2为失败
	 */
	public uint mResult; 
}

/*进入房间*/
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct MSG_CENTER2CLIENT_ENTER_ROOM_RESULT
{
	public uint mId;
	public uint mAccId;
	//结果
	/*
	1为成功进入
	2为失败
	3为房号不对*/
	public uint mResult; 
}

public struct DayBattleInfo
{
	//返回当前返回时间20120101形式的值
	public uint time;
	//返回相关字段
	public uint roomType;
	//返回操作类型
	public uint hType;
	public uint baseMoney;//下注金币

	/// <summary>
	/// money is signed, unlike the unsigned message fields, so a losing day can be stored as a
	/// negative value.
	/// </summary>
	public int money;//赢钱数
	public int Gold;//奖券
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct MSG_CENTER2CLIENT_SEND_MONEY
{
	public uint mId;
	public uint mAccId;
	public uint mTimes;
	public uint mMoney;//玩家每盘输赢金币数				
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct MSG_CENTER2CLIENT_SET_PLAYERDATANUM
{
	public uint mId;
	public uint mAccId;
	//类型1：送金币类2：送元宝类3：送鲜花类5：总战局数量6：赢的战局数量7：输的战局数量
	public uint mType;
	//数量
	public uint mNum;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct MSG_CENTER2CLIENT_SET_REWARD_DEST
{
	public uint mId;
	public uint mAccId;
	//奖励类型1：送鲜花2：中奖3：活动续约
	public uint mType;
	//目标数据，结合不同类型解释
	public RewardDestData mDestData;
}
