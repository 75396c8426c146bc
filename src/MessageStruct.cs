/*
 * Declares fixed-size message records, the MSG_ENUM numbering, and plain enums and data structs.
 * Every MSG_ struct starts with mId followed by an account field, and all their fields are 32-bit
 * integers. Each struct's size is therefore four bytes times its field count, and a field's offset
 * is four times its position. Nothing here reads, fills or sends these records. Their byte layout
 * depends only on field order and type, not on field names.
 */
using System;
using System.Runtime.InteropServices;

	/// <summary>
	/// Sequential layout with Pack = 1 places the four UInt32 fields back to back: 16 bytes in
	/// total, with mAccId at offset 4, dwMoneyLevel at 8 and dwTopUPLevel at 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CENTER2CLIENT_SYNCSELF_LEADERBOARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 dwMoneyLevel;
		public UInt32 dwTopUPLevel;
	}
	/// <summary>
	/// This struct and the next few have no StructLayout attribute. C# structs default to
	/// sequential layout, and with only four-byte fields no padding arises, so this one is 8 bytes
	/// either way.
	/// </summary>
	struct MSG_CENTER_REPEATLOGIN
	{
		public UInt32 mId;
		public UInt32 mAccid;
	}
	/// <summary>
	/// mPlayerId is a signed Int32, unlike the unsigned player fields elsewhere. It takes the same
	/// four bytes at offset 8, but bit patterns at or above 2^31 read as negative numbers.
	/// </summary>
	struct MSG_CLIENT2CENTER_ADD_FRIEND
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public Int32 mPlayerId;
	}
	struct MSG_CLIENT2CENTER_MODIFY_HEAD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mNewHeadIndex;
	}
	/// <summary>
	/// The field spelled mACCID still sits at offset 4. Names do not affect layout, so the struct
	/// is 16 bytes with Isapply last at offset 12.
	/// </summary>
	struct MSG_CLIENT2CENTER_REQAPPLYMATCH
	{
		public UInt32 mId;
		public UInt32 mACCID;
		public UInt32 smallRoomId;
		public UInt32 Isapply;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_REQ_ENTER_ROOM
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mRoomID;
	}
	/// <summary>
	/// Only CLIENT2GAME_MIN and CLIENT2CENTER_GetURL have explicit values; every other member is
	/// the previous value plus one. Inserting or removing a member before CLIENT2CENTER_MAX shifts
	/// every later value in that run and leaves the trailing number comments wrong.
	/// </summary>
	enum MSG_ENUM
    {
        /// <summary>
        /// Anchors the first run at 13, so GAME2CLIENT_UPDATE_NUM_PLAYER gets 14 and each following
        /// line adds one.
        /// </summary>
        CLIENT2GAME_MIN = 13,
        GAME2CLIENT_UPDATE_NUM_PLAYER,// = 14,
        GAME2CLIENT_UPDATE_PERSONAL_TABLES,// = 15,
        GAME2CLIENT_UPDATE_MATCHS,// = 16,
        CLIENT2GAME_REQ_ENTER_TABLE,// = 17,
        CLIENT2GAME_REQ_LEAVE_TABLE,// = 18,
        CLIENT2GAME_REQ_SWITCH_TABLE,// = 19,
        CLIENT2GAME_REQ_CREATE_PERSONALTABLE,// = 20,
        CLIENT2GAME_REQ_ENTER_PERSONALTABLE,// = 21,
        GAME2CLIENT_ENTER_TABLE,// = 22,
        GAME2CLIENT_TABLE_EXTRA_DATA,// = 23,
        GAME2CLIENT_TABLE_ERROR,// = 24,
        GAME2CLIENT_KICK_PLAYER,// = 25,
        GAME2CLIENT_PLAYER_ENTER_TABLE,// = 26,
        GAME2CLIENT_PLAYER_LEAVE_TABLE,// = 27,
        CLIENT2GAME_REQ_AUTOCARD,// = 28,
        CLIENT2GAME_SEND_FIXEDCHAT,// = 29,
        CLIENT2GAME_SEND_TEXTCHAT,// = 30,
        GAME2CLIENT_SEND_FIXEDCHAT,// = 31,
        GAME2CLIENT_SEND_TEXTCHAT,//= 32,
        CLIENT2GAME_READY,// = 33,
        GAME2CLIENT_READY,// = 34,
        GAME2CLIENT_SENDCARDS,// = 35,
        GAME2CLIENT_PLAYER_SENDCARDS,// = 36,
        GAME2CLIENT_NOTIFY_CHECKTONG,// = 37,
        GAME2CLIENT_NOTIFY_CHECKZHAO,// = 38,
        GAME2CLIENT_NOTIFY_CHECKHU,// = 39,
        CLIENT2GAME_CONTINUE,// = 40,
        GAME2CLIENT_NOTIFY_OUTCARD,// = 41,
        CLIENTANDGAME_TONG,// = 42,
        GAME2CLIENT_SENDCARD,// = 43,
        CLIENT2GAME_REQ_OUTCARD,// = 44,
        GAME2CLIENT_PLAYER_OUTCARD,// = 45,
        CLIENT2GAME_REQ_HU,// = 46,
        GAME2CLIENT_DONTAGREE_HU,// = 47,
        GAME2CLIENT_PLAYER_HU,// = 48,
        GAME2CLIENT_HUANG,// = 49,
        GAME2CLIENT_ESCAPE,// = 50,
        /// <summary>
        /// The two range markers are adjacent, at 51 and 52. Game messages therefore fill 14 to 50,
        /// strictly between CLIENT2GAME_MIN and CLIENT2GAME_MAX, and center messages fill 53 to
        /// 109, below CLIENT2CENTER_MAX.
        /// </summary>
        CLIENT2GAME_MAX,// = 51,
        CLIENT2CENTER_MIN,// = 52,
        CLIENT2CENTER_REQ_ENTER_ROOM,// = 53,
        CENTER2CLIENT_ENTER_ROOM_RESULT,// = 54,
        CLIENT2CENTER_REQ_LEAVE_ROOM,// = 55,
        CENTER2CLIENT_LEAVE_ROOM_RESULT,// = 56,
        CENTER2CLIENT_ROOM_INFO,// = 57,
        CLIENT2CENTER_USER_INFO,// = 58,
        CLIENT2CENTER_MODIFY_NAME,// = 59,
        CLIENT2CENTER_MODIFY_SEX,// = 60,
        CLIENT2CENTER_MODIFY_HEAD,// = 61,
        CLIENT2CENTER_COMMIT_INVITECODE,// = 62,
        CLIENT2CENTER_AUTHENTICATE,// = 63,
        CENTER2CLIENT_SET_PLAYERDATANUM,// = 64,
        CLIENT2CENTER_PLAYER_BUY,// = 65,
        CLIENT2CENTER_REQ_REWARD,// = 66,
        CENTER2CLIENT_SET_REWARD_DEST,// = 67,
        CENTER2CLIENT_UPDATE_REWARD_STATE,// = 68,
        CENTER2CLIENT_UPDATE_LEADBOARD,// = 69,
        CENTER2CLIENT_SYNCSELF_LEADERBOARD,// = 70,
        CENTER2CLIENT_SYNC_MAILS,// = 71,
        CENTER2CLIENT_SYNC_FRIENDS,// = 72,
        CENTER2CLIENT_SYNC_ADDFRIENDS,// = 73,
        CENTER2CLIENT_ADD_MAIL,// = 74,
        CLIENT2CENTER_DEL_MAIL,// = 75,
        CLIENT2CENTER_View_MAIL,// = 76,
        CLIENT2CENTER_ADD_FRIEND,// = 77,
        CLIENT2CENTER_REQ_ADDFRIEND,// = 78,
        CLIENT2CENTER_DEL_FRIEDND,// = 79,
        CLIENT2CENTER_SEND_MAIL,// = 80,
        CLIENT2CENTER_SEND_MONEY,// = 81,
        CLIENT2CENTER_FADEBACK,// = 82,
        CENTER2CLIENT_SEND_MONEY,// = 83,
        CENTER2CLIENT_SET_NOTIFYDATA,// = 84,
        CENTER2CLIENT_ADD_NOTIFYDATA,// = 85,
        CLIENT2CENTER_CHAT,// = 86,
        CENTER2CLIENT_CHAT,// = 87,
        CENTER2CLIENT_USECARD,// = 88,
        CENTER2CLIENT_VERSION,// = 89,
        CENTER2CLIENT_NOTICE,// = 90,
        CLIENT2CENTER_FIRST_SHARE,// = 91,
        CENTER2CLIENT_MAINTAIN_REWARD,// = 92,
        CLIENT2CENTER_REQPERSONALROOM,// = 93,
         CLIENT2CENTER_REQAPPLYMATCH,// = 94,
         CENTER2CLIENT_APPLYMATCHRES,// = 95,
         CLIENT2CENTER_REQBOUND,// = 96,
         CENTER2CLIENT_BOUNDRESLT,// = 97,
         CLIENT2CENTER_UPDATEPASSROD,// = 98,
         CENTER2CLIENT_UPDATEPASSWORDRES,// = 99,
         CENTER2CLIENT_STOREREWARD,// = 100,
         CENTER2CLIENT_REPEATLOGIN,// = 101,
         CENTER2CLIENT_COMMITCARDRESULT,// = 102,
         CENTER2CLIENT_MATCHRESULT,// = 103,
         CENTER2CLIENT_QUIKEREGSTER,// = 104,
         CENTER2CLIENT_MATCHMESSAGE,// = 105,
         CENTER2CLIENT_QUIKEMATCHRESULT,// = 106,
         CLIENT2CENTER_REQSWAPTONG,// = 107,
         CENTER2CLIENT_REQSWAPTONGRESULT,// = 108,
         CLIENT2CENTER_SWAPTONG,// = 109,
		/// <summary>
		/// This marker is 110 only because 58 implicit steps follow CLIENT2CENTER_MIN at 52; adding
		/// a center message moves it to 111.
		/// </summary>
		CLIENT2CENTER_MAX,// = 110,
	   //http
		CLIENT2CENTER_GetURL = 201,
		CENTER2CLIENT_GETTIME,// = 202,
        CENTER2CLIENT_SpringMessage,// = 203,
        CLIENT2CENTER_DEVIdentifier,// = 204,
		
    }
	/// <summary>
	/// Six UInt32 fields give 24 bytes, with mTableId last at offset 20.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_ENTER_TABLE
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mSeatNumber;
		public UInt32 mGameType;
		public UInt32 mBaseMoney;
		public UInt32 mTableId;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_KICK_PLAYER
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mReason;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_NOTIFY_OUTCARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerId;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_SEND_FIXEDCHAT
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerId;
		public UInt32 mType;
		public UInt32 mIndex;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_TABLE_ERROR
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mResult;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_TABLE_EXTRA_DATA
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mExtraData;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_READY
	{
		public UInt32 mId;
		public UInt32 mAccId;
		/// <summary>
		/// The differently spelled m_playerId still occupies offset 8, and mUseDoubleCard follows
		/// at 12, for 16 bytes.
		/// </summary>
		public UInt32 m_playerId;
		public UInt32 mUseDoubleCard;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_SENDCARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerId;
		public UInt32 mCardIndex;
	}
	/// <summary>
	/// Five fields give 20 bytes; mIsAutoPlay sits at offset 16, after the card index.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_PLAYER_OUTCARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerId;
		public UInt32 mCardIndex;
		public UInt32 mIsAutoPlay;
	}
	/// <summary>
	/// Same 20-byte size as the previous struct, but offsets 12 and 16 carry mCount and
	/// mOutCardSort instead.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_PLAYER_SENDCARDS
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerId;
		public UInt32 mCount;
		public UInt32 mOutCardSort;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_GAME2CLIENT_PLAYER_LEAVE_TABLE
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerId;
	}
	/// <summary>
	/// Carries only the two leading fields, 8 bytes. The leave-table, switch-table, modify-sex and
	/// first-share structs have the same 8-byte shape.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_CONTINUE
	{
		public UInt32 mId;
		public UInt32 mAccId;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_READY
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mUseDoubleCard;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_REQ_AUTOCARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mIsAutoCard;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_REQ_ENTER_TABLE
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mTableID;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_REQ_LEAVE_TABLE
	{
		public UInt32 mId;
		public UInt32 mAccId;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_REQ_OUTCARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mCardIndex;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_REQ_SWITCH_TABLE
	{
		public UInt32 mId;
		public UInt32 mAccId;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2GAME_SEND_FIXEDCHAT
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mType;
		public UInt32 mIndex;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_MODIFY_SEX
	{
		public UInt32 mId;
		public UInt32 mAccId;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_ViewMAIL
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mMailID;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_DEL_MAIL
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mMailID;
	}
	/// <summary>
	/// Identical in layout to MSG_CLIENT2CENTER_SEND_MONEY below: 12 bytes, with an unsigned
	/// mPlayerID at offset 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_FIND_PLAYER
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerID;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_SEND_MONEY
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mPlayerID;
	}
	/// <summary>
	/// Like the add-friend struct, the player field here is a signed Int32 at offset 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_DEL_FRIEDND
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public Int32 mPlayerID;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_REQ_REWARD
	{
		public UInt32 mId;
		public UInt32 mAccId;
		public UInt32 mRewardID;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct MSG_CLIENT2CENTER_FIRST_SHARE
	{
		public UInt32 mId;
		public UInt32 mAccId;
	}

/// <summary>
/// All values are implicit, from PD_SEX = 0 to PD_BOUND = 23 (24 members), so PD_MONEY is 2 and
/// PD_LEVEL is 9. Reordering or inserting members renumbers everything after the change.
/// </summary>
public enum PlayerDataEnum
{
	PD_SEX,
	PD_HEADINDEX,
	PD_MONEY,
	PD_GOLD,
	PD_TOPUP,
	PD_TITLE,
	PD_TRUMPET,
	PD_DOUBLECARD,
	PD_AUTHENTICATE,
	PD_LEVEL,
	PD_EXP,
	PD_VIPLEVEL,
	PD_VIPEXP,
	PD_DAY_WIN_NUM,
	PD_DAY_LOSS_NUM,
	PD_DAY_NOLOSS_NUM,
	PD_DAY_GAME_TIME,
	PD_IS_MAY_GET_LOGIN_REWARD,
	PD_DAY_TIME_REWARD_LEVEL,
	PD_DAY_WIN_REWARD_LEVEL,
	PD_DAY_TOTAL_REWARD_LEVEL,
	PD_CARD_USE_NUM,
	PD_SHARE,
	PD_BOUND,
}

/// <summary>
/// Holds string references, so unlike the all-integer MSG_ structs it is not a fixed-size record.
/// It also has no layout attribute.
/// </summary>
public struct RewardData
{
	public int id;
	public int num;
	public string desc;
	public string image;
}

/// <summary>
/// Two UInt32 fields only, 8 bytes if laid out sequentially.
/// </summary>
public struct RewardDestData
{
	public UInt32 mDestNum;
	public UInt32 mMoney;
}

/// <summary>
/// Four unsigned fields; id, dest, money and state are independent values, and nothing here ties
/// them to RewardDestData.
/// </summary>
public struct RewardInitStatus
{
	public UInt32 id;
	public UInt32 dest;
	public UInt32 money;
	public UInt32 state;
}

/// <summary>
/// money and price are signed int, unlike the UInt32 amounts in the message and reward structs.
/// Like RewardData, it carries string fields.
/// </summary>
public struct MoneyData
{
	public int money;
	public int price;
	public string image;
	public string productID;
}

/// <summary>
/// Members up to YIXIN_CIRCLE count implicitly from 0 to 10. TWITTER = 12 leaves 11 unused, and
/// INSTAGRAM follows at 13. SMS = 14 and TENCENT_WEIBO = 16 restate values the sequence would reach
/// anyway, which pins them if earlier members change.
/// </summary>
public enum Platform
{
	SINA,  // 新浪微博
	WEIXIN,  // 微信
	WEIXIN_CIRCLE,  // 微信朋友圈
	QQ, // QQ
	QZONE,  // QQ空间
	RENREN,  // 人人网
	DOUBAN,  // 豆瓣
	LAIWANG,  // 来往
    LAIWANG_CIRCLE,  // 来往动态
	YIXIN,  // 易信
	YIXIN_CIRCLE,  // 易信动态
	TWITTER = 12, // twitte
	INSTAGRAM, // ins
	SMS = 14, // sms
	EMAIL, // email
	TENCENT_WEIBO = 16, // 腾讯微博
}

/// <summary>
/// Every value is explicit, from 0 to 5, so reordering members does not renumber them.
/// </summary>
public enum TongCardType
{       
       DUI    =   0,  // 对子
       ZHAO   =   1,   //招牌
       TONG   =   2,   //同牌
       KAIFAN =    3,   //开反
       ADDFAN  =   4,  //加反
       DOUBLETONG  =5,//双同
 }
