/*
 * Maps numeric result codes from the server to Chinese messages for the player. Each lookup takes
 * a uint code and returns the matching string from a fixed array when the code is in range;
 * otherwise it returns a generic failure message for that operation. TableError is filled in the
 * constructor by enum value, while the switch-room, enter/leave and create-room tables are inline
 * arrays indexed directly by code. The login and register lookups ignore the code and return one
 * fixed message each.
 */
using UnityEngine;

//所以的错误信息都可以在这里定义的
public class ErrorCodeText
{
	/// <summary>
	/// Filled in the constructor with one entry for each ERROR_CODE_TABLE value from 0 to 22, so
	/// every index below NUM is set.
	/// </summary>
	private string[] TableError;
	/// <summary>
	/// Indexed directly by switch-room code 0 to 5; code 6 or above gets the generic text in
	/// GetSwitchRoomError.
	/// </summary>
	private string[] SwitchRoomError = new string[6]{"成功", 
														"正在游戏中，不能切换牌桌", 
														"比赛场中不能切换牌桌", 
														"私人场中不能切换牌桌", 
														"当前没有处于某个牌桌，无法切换",
														"找不到合适的牌桌"};
	/// <summary>
	/// Codes 0 to 5 for entering or leaving a room, with 0 meaning success.
	/// </summary>
	private string[] EnterAndLeaveRoomError = new string[6]{"成功", 
															"即将开放，敬请期待",
															"游戏服务器中查找不到相应的网关服务器",
															"服务器创建玩家失败，请稍后再试",
															"当前正在游戏中，请等待系统帮你完成牌局",
															"服务器繁忙,请稍后再试"};

	/// <summary>
	/// Codes 0 to 5 for creating a personal room, with 0 meaning success.
	/// </summary>
	private string[] CreatePersonalRoomError = new string[6]{"创建房间成功", 
															"您还没有进入私人房",
															"您正在其它的私人房中进行游戏,不能创建房间",
															"您正在其它的私人房中，不能创建房间",
															"您的金币不足，不能创建此倍率的房间",
															"服务器创建房间失败,请稍后再试"};



    public enum ERROR_CODE_TABLE   //以后注意维护这个定义和TableError的定义(定义先比数据多,方便以后扩充  (扩充请注意 ERROR_CODE_TABLE_NOTEND的值) )
	{
		OK = 0,
		STATE_NOIDLE   =                         1,           //不能切换房间, 当前状态不属于可切换状态
		NEWTABLE_FAILED    =                     2,           //分配桌子给防止切换房间时发生错误
		MIN_CORE        =                        3,           //金币值小于房间的最小值, 不能进入
		MAX_CORE    =                            4,           //金币值大于房间的最大值, 不能进入
		ROOM_NULL      =                         5,           //切换房间时，没有找到合适的房间
		MATCH_NULL      =                        6,           //没有找到比赛房间
		MATCH_TIMESOUT     =                     7,           //比赛时间太长，请选择其它类型的比赛房间
		LEAVE_NOIDLE   =                         8,           //离开房间时，不在空闲状态中
		SWITCH_NOIDLE   =						 9,			  //切换房间时，不在空闲状态中
		SWITCH_INMATCH  =						 10,		  //比赛场中不能切换房间
		SWITCH_INPERSONAL = 					 11,		  //私人房中不能切换房间
		SWITCH_NOTFINDTABLE = 			 		 12,		  //经过搜索后，没有找到空闲的合适的牌桌，不能切换牌桌
		SWITCH_ROOM_NULL = 			 		 	 13,		  //没有找到合适的房间
		PERSONAL_CREATE_NOTINPERSONAL = 	 	 14,		  //创建私人游戏房，但并不在私人房中
		PERSONAL_CREATE_STATE_NOTIDLE = 	 	 15,		  //创建私人游戏房，状态不属于空闲状态中
		PERSONAL_CREATE_TYPE_ERROR =             16,          //牌桌的游戏类型和私人房的游戏类型不相同
		PERSONAL_CREATE_LESS_MONEY = 		 	 17,		  //该玩家的金币太少，创建房间失败
		PERSONAL_CREATE_NOTALLOCTABLE =          18,		  //服务器不能分配相应类型的牌桌，创建房间失败
		PERSONAL_ENTER_NOTINPERSONAL =           19,		  //进入私人房，但并不在私人房中
		PERSONAL_ENTER_STATE_NOTIDLE =           20,		  //进入私人房，状态不属于空闲状态中
		PERSONAL_ENTER_PASSWORD_NOTRIGHT =       21,		  //进入房间时，密码不正确
		PERSONAL_ENTER_NOTFINDTABLE =            22,		  //经过搜索后，没有找到空闲的合适的牌桌，不能进入私人房
        /// <summary>
        /// Its value, 23, is the bound GetTableError checks; the constructor sizes TableError with
        /// the literal 23, so the two agree only while no member is added before NUM.
        /// </summary>
        NUM
	}

	public ErrorCodeText()
	{
		// Casting each enum member to uint gives its slot, 0 through 22.
		TableError = new string[23];
		TableError[(uint)ERROR_CODE_TABLE.OK] = "成功";
		TableError[(uint)ERROR_CODE_TABLE.STATE_NOIDLE] = "当前正在游戏中，不能重新进入游戏, 请等待系统帮你完成牌局";
		TableError[(uint)ERROR_CODE_TABLE.NEWTABLE_FAILED] = "服务创建牌桌失败，请稍后再试";
		TableError[(uint)ERROR_CODE_TABLE.MIN_CORE] = "您的金币不足,不能加入到此游戏中";
		TableError[(uint)ERROR_CODE_TABLE.MAX_CORE] = "您的金币大于房间的最大金币限制，请选择更高级的房间";
		TableError[(uint)ERROR_CODE_TABLE.ROOM_NULL] = "没有找到相应的游戏类型";
		TableError[(uint)ERROR_CODE_TABLE.MATCH_NULL] = "没有找到相应的比赛，或比赛已经关闭，请刷新再试";
		TableError[(uint)ERROR_CODE_TABLE.MATCH_TIMESOUT] = "你已经完成了本限次比赛的最大次数，请选择其它类型的比赛";
		TableError[(uint)ERROR_CODE_TABLE.LEAVE_NOIDLE] = "正在游戏中， 不能离开房间";
		TableError[(uint)ERROR_CODE_TABLE.SWITCH_NOIDLE] = "正在游戏中， 不能切换牌桌";
		TableError[(uint)ERROR_CODE_TABLE.SWITCH_INMATCH] = "比赛场中不能切换房间";
		TableError[(uint)ERROR_CODE_TABLE.SWITCH_INPERSONAL] = "私人场中不能切换房间";
		TableError[(uint)ERROR_CODE_TABLE.SWITCH_NOTFINDTABLE] = "没有找到合适的牌桌，不能切换";
		TableError[(uint)ERROR_CODE_TABLE.SWITCH_ROOM_NULL] = "当前类型的房间已经不存在，请稍后再试";
        TableError[(uint)ERROR_CODE_TABLE.PERSONAL_CREATE_NOTINPERSONAL] = "当前并不在私人游戏中， 不能创建私人房";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_CREATE_STATE_NOTIDLE] = "您当前正在游戏中， 不能创建房间";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_CREATE_TYPE_ERROR] = "服务器暂时不支持创建此种类型的私人房间,请选择其它类型";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_CREATE_LESS_MONEY] = "您的金币数量太少， 不能创建此种类型的房间";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_CREATE_NOTALLOCTABLE] = "服务器不能创建相应的牌桌，请稍后再试";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_ENTER_NOTINPERSONAL] = "当前并不在私人游戏中， 不能进入相应房间";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_ENTER_STATE_NOTIDLE] = "您当前正在游戏中， 不能进入新的房间";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_ENTER_PASSWORD_NOTRIGHT] = "密码不正确，请确认后再次进入";
		TableError[(uint)ERROR_CODE_TABLE.PERSONAL_ENTER_NOTFINDTABLE] = "没有找到相应的牌桌，牌桌已开始或已经解散";
	}

    public string GetEnterLeaveRoomError(uint error)
    {
		// A uint code cannot be negative, so this one check covers every invalid code; for
		// example, 7 returns the generic enter-or-leave failure text.
		if (error >= EnterAndLeaveRoomError.Length)
		{
			return "进入或离开房间失败";
		}
        return EnterAndLeaveRoomError[error];
    }

	public string GetTableError(uint error)
	{
		// Example: code 21 returns the wrong-password text, and 23 or more returns the generic
		// enter-room failure.
		if (error < (uint)ERROR_CODE_TABLE.NUM)
		{
			return TableError[error];
		}
		
		return "进入房间失败";
	}


	public string GetSwitchRoomError(uint error)
	{
		if (error >= SwitchRoomError.Length)
		{
			return "切换房间失败";
		}

		return SwitchRoomError[error];
	}

	public string GetLoginError(uint error)
	{
		// The code is not used; every failure maps to a single bad-account-or-password message.
		return "登录失败，帐户名或密码错误";
	}

	public string GetRegisterError(uint error)
	{
		// Likewise ignores the code and always reports a duplicate account name.
		return "注册失败, 已经存在相同的帐户名";
	}

	public string GetCreateRoomError(uint error)
	{
		// 0 returns the room-created text, and 6 or more returns the generic create failure.
		if (error >= CreatePersonalRoomError.Length)
		{
			return "创建房间失败";
		}
		
		return CreatePersonalRoomError[error];
	}
}
