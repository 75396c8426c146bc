/*
 * Message structs that turn network byte arrays into typed fields and back. Types with FromBytes
 * decode a received buffer, types with ToBytes build one to send, and a few have both. Most of
 * them use the ByteReadStream or ByteWriteStream obtained from Instance: decoders hand over the
 * buffer with SetReadData and then read fields one at a time, while encoders write fields and
 * collect the result with PitchData. The order of the Read or Write calls is therefore the wire
 * layout. A few messages instead place fields at fixed offsets with BitConverter and pass the rest
 * of the buffer to TongCard, HuCardStruct or QingHu. Repeated data goes on the wire as a count
 * followed by that many records.
 */
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decoded match progress for one account. Like every stream decoder here, it reads mId first and
/// the account id second.
/// </summary>
struct MSG_CENTER2CLIENT_MATCHRESULT
{
    public uint mId;

    public uint mAccid;
    public uint mSoccor;
    public uint mMatchNum;
    public uint mMatchMaxNum;

    /// <summary>
    /// FromBytes overwrites this struct's fields in place. If it is called on a copy, such as a
    /// value taken out of a list, only that copy is filled.
    /// </summary>
    public void FromBytes(byte[] bytes)
    {
		// SetReadData must come before the first Read. Every stream decoder in this file calls
		// them in that order.
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccid);
		stream.Read(out mMatchNum);
		stream.Read(out mMatchMaxNum);
		// mSoccor is declared before the two counts but is read last, after mMatchMaxNum. The wire
		// order follows these reads, not the order of the field declarations.
		stream.Read(out mSoccor);
    }
};

struct MSG_CENTER2CLIENT_COMMITCARDRESULT
{
    public uint mId;

    public uint mAccid;
    public uint mResult;

    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccid);
		// mResult is the third and final uint, directly after the account id.
		stream.Read(out mResult);
    }
};

struct MSG_CENTER2CLIENT_STOREREWARD
{
    public uint mId;

    public uint mACCID;
    public uint mRewardid;

    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mACCID);
		// mRewardid follows the account id and is the last field in the message.
		stream.Read(out mRewardid);
    }
};


struct MSG_CENTER2CLIENT_UPDATEPASSWORDRES
{
    public uint mId;

    public uint mACCID;
    public string mPhonenum;
    public uint mIsSucces;
    public string account;
    public string passWord;

    /// <summary>
    /// Strings and uints alternate on the wire: the id pair, then the phone string, the success
    /// flag, and two more strings. A new field must be inserted at the same point where the sender
    /// writes it.
    /// </summary>
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mACCID);
		stream.Read(out mPhonenum);
		stream.Read(out mIsSucces);
		stream.Read(out account);
		stream.Read(out passWord);
    }
};


struct MSG_CLIENT2CENTER_UPDATEPASSROD
{
    public uint mId;

    public uint mACCID;
    public string mPhonenum;
    public uint  mBoundstr;
    public string passWord;

    /// <summary>
    /// The five Write calls define the request layout, and the receiver must read the fields in
    /// this order. Each Write overload is chosen from the static type of its argument, so the uint
    /// fields and the string fields are encoded through different overloads.
    /// </summary>
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mACCID);
		stream.Write(mPhonenum);
		stream.Write(mBoundstr);
		stream.Write(passWord);
		return stream.PitchData();
    }
};

struct MSG_CLIENT2CENTER_REQBOUND
{
    public uint mId;
    public uint mACCID;
    public string mPhonenum;
    public uint mBoundId;
    /// <summary>
    /// Same id, account and phone prefix as the password request, but it ends with mBoundId instead
    /// of two more fields.
    /// </summary>
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mACCID);
		stream.Write(mPhonenum);
		stream.Write(mBoundId);
		return stream.PitchData();
    }
};

//中心服发给客户端和中心服客户端的绑定返回      
struct MSG_CENTERANDCLIENT_BOUNDRESLT
{
    public uint     mId;
    public uint     mACCID;
    public string   mPhonenum;
    public uint     mBoundId;   //1代表获取验证码状态。2 代表绑定返回状态
    public uint     mBoundStr;
    /// <summary>
    /// FromBytes and ToBytes use the same five-field order, so this type can both receive and send
    /// one layout. Change the two methods together when editing fields.
    /// </summary>
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mACCID);
		stream.Read(out mPhonenum);
		stream.Read(out mBoundId);
		stream.Read(out mBoundStr);
    }
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mACCID);
		stream.Write(mPhonenum);
		stream.Write(mBoundId);
		stream.Write(mBoundStr);
		return stream.PitchData();
    }
};

struct MSG_CENTER2CLIENT_APPLYMATCHRES
{
    public uint mId;
    public uint mACCID;     //账号ID,防止串登陆
    public uint ApplyResult; //报名结果 0 报名成功 1 报名失败 2 金币不足 3 已报名
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mACCID);
		stream.Read(out ApplyResult);
    }
};

/// <summary>
/// The player profile fields come right after mPlayerId. PhoneShow is read last, after the whole
/// PlayerInfoData block.
/// </summary>
struct MSG_CLIENT2CENTER_USER_INFO
{
    public uint mId;
    public uint mPlayerId;
    public uint PhoneShow;
    public PlayerInfoData msPlayerData;

    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
        stream.Read(out mPlayerId);

	    // A new PlayerInfoData is assigned before its fields are read into, so each decode starts
	    // from a fresh record rather than one left over from an earlier message.
	    msPlayerData = new PlayerInfoData();

		stream.Read(out msPlayerData.dwAccID);
        stream.Read(out msPlayerData.strNicName);
        stream.Read(out msPlayerData.dwSex);
        stream.Read(out msPlayerData.dwGameMoney);
        stream.Read(out msPlayerData.dwGoldMoney);
        stream.Read(out msPlayerData.dwWinNum);
        stream.Read(out msPlayerData.dwLostNum);
        stream.Read(out msPlayerData.dwNoLostNum);
        stream.Read(out msPlayerData.dwTitle);
        stream.Read(out msPlayerData.dwTitleName);
        stream.Read(out msPlayerData.dwVipLevel);
        stream.Read(out msPlayerData.dwVipExp);
        stream.Read(out msPlayerData.dwLevel);
        stream.Read(out msPlayerData.dwExp);
        stream.Read(out msPlayerData.dwHeadIndex);
        stream.Read(out msPlayerData.dwDayWinNum);
        stream.Read(out msPlayerData.dwDayLostNum);
        stream.Read(out msPlayerData.dwDayNoLostNum);
        stream.Read(out msPlayerData.dwDayGameTime);
        stream.Read(out msPlayerData.dwNumTrumpet);
        stream.Read(out msPlayerData.dwNumDoublecard);
        stream.Read(out msPlayerData.dwIsAuthenticate);
        stream.Read(out msPlayerData.dwTopUpMoney);
        stream.Read(out msPlayerData.dwCardUseNum);
        stream.Read(out msPlayerData.dwIsBound);
        // PhoneShow sits outside the player record on the wire and is the final field of the
        // message.
        stream.Read(out PhoneShow);
    }
};

struct MSG_GAME2CLIENT_UPDATE_NUM_PLAYER
{
    public uint mId;
    public uint mAccId;
    public uint mRoomID;
    public List<RoomData.NumPlayerData> mNumPlayerList;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mRoomID);
		uint count = 0;
		stream.Read(out count);
		// A count of zero leaves mNumPlayerList null rather than an empty list, so callers must
		// check for null. For example, a count of 2 reads two roomID and numPlayer pairs, and a
		// count of 0 gives null.
		if (count > 0)
		{
			mNumPlayerList = new List<RoomData.NumPlayerData>();
			// i is an int and count is a uint, so C# compares them as long values and the
			// comparison cannot wrap.
			for (var i = 0; i < count; i++)
			{
				RoomData.NumPlayerData data;
				data = new RoomData.NumPlayerData();
				stream.Read(out data.roomID);
				stream.Read(out data.numPlayer);
				mNumPlayerList.Add(data);
			}
		}
		else
		{
			mNumPlayerList = null;
		}
    }
};

struct MSG_GAME2CLIENT_UPDATE_MATCHS
{
    public uint mId;
    public uint mAccId;
    public List<RoomData.MatchInfo> mMatchs;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		// Unlike the player-count message, this list is always created, so a count of zero yields
		// an empty list rather than null.
		mMatchs = new List<RoomData.MatchInfo>();
		uint count = 0;
		stream.Read(out count);
		// Casting count to int turns any value above int.MaxValue negative, and a negative bound
		// skips the loop entirely.
		for (int i = 0; i < (int)count; ++i)
		{
			// Each match record is twenty fields read in this fixed order. StartTime through Gold5
			// must keep the same sequence the sender uses, or every later field and record shifts.
			RoomData.MatchInfo matchInfo = new RoomData.MatchInfo();
			stream.Read(out matchInfo.smallRoomId);
			stream.Read(out matchInfo.GameType);
			stream.Read(out matchInfo.IsStart);
			stream.Read(out matchInfo.IsApplyMatch);
			stream.Read(out matchInfo.mSoccerNum);
			stream.Read(out matchInfo.MaxNum);
			stream.Read(out matchInfo.playNum);
			stream.Read(out matchInfo.StartTime);
			stream.Read(out matchInfo.EndTime);
			stream.Read(out matchInfo.RestTime);
			stream.Read(out matchInfo.Needplayers);
			stream.Read(out matchInfo.MatchNeedFee);
			stream.Read(out matchInfo.First);
			stream.Read(out matchInfo.Seccond);
			stream.Read(out matchInfo.Third);
			stream.Read(out matchInfo.Gold1);
			stream.Read(out matchInfo.Gold2);
			stream.Read(out matchInfo.Gold3);
			stream.Read(out matchInfo.Gold4);
			stream.Read(out matchInfo.Gold5);
			mMatchs.Add(matchInfo);
		}
    }
};

struct MSG_GAME2CLIENT_UPDATE_PERSONAL_TABLES
{
    public uint mId;
    public uint mAccId;
    public List<RoomData.PersonalRoomInfo> mRooms;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		// The list is allocated before the count is read, so a zero count leaves it empty rather
		// than null.
		mRooms = new List<RoomData.PersonalRoomInfo>();
		uint count = 0;
		stream.Read(out count);
		for (int i = 0; i < (int)count; ++i)
		{
			// Each room is five fields, read in the order the sender writes them.
			RoomData.PersonalRoomInfo roomInfo = new RoomData.PersonalRoomInfo();
			stream.Read(out roomInfo.roomID);
			stream.Read(out roomInfo.uType);
			stream.Read(out roomInfo.uBaseUum);
			stream.Read(out roomInfo.isHavePasword);
			stream.Read(out roomInfo.uPlayerNum);
			mRooms.Add(roomInfo);
		}
    }
};

struct MSG_CLIENT2GAME_REQ_CREATE_PERSONALTABLE
{
    public uint mId;
    public uint mAccId;
    public uint mType;
    public uint mBase;
    public string mPassword;
    /// <summary>
    /// mPassword is the only string and is written last, after the three uints.
    /// </summary>
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mAccId);
		stream.Write(mType);
		stream.Write(mBase);
		stream.Write(mPassword);
		return stream.PitchData();
    }
};

struct MSG_CLIENT2GAME_REQ_ENTER_PERSONALTABLE
{
    public uint mId;
    public uint mAccId;
    public uint mRoomID;
    public string mPassword;
    /// <summary>
    /// Uses the same id-pair-then-room layout as the create request, except that mRoomID replaces
    /// the type and base fields.
    /// </summary>
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mAccId);
		stream.Write(mRoomID);
		stream.Write(mPassword);
		return stream.PitchData();
    }
};

struct MSG_GAME2CLIENT_PLAYER_ENTER_TABLE
{
    public uint mId;
    public uint mAccId;
    public uint mPlayerId;
    public uint mSeatNumber;
    public string mPlayerName;
    public uint mHeadIndex;
    public uint mSex;
    public uint mTitle;
    public uint mVipLevel;
    /// <summary>
    /// mWinratio is the only signed field in this message, so it is read through the int overload
    /// of Read.
    /// </summary>
    public int mWinratio;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mPlayerId);
		stream.Read(out mSeatNumber);
		stream.Read(out mPlayerName);
		stream.Read(out mHeadIndex);
		stream.Read(out mSex);
		stream.Read(out mTitle);
		stream.Read(out mVipLevel);
		stream.Read(out mWinratio);
    }
};

struct MSG_CLIENT2GAME_SEND_TEXTCHAT
{
    public uint mId;
    public uint mAccId;
    public string mText;
    /// <summary>
    /// Outgoing chat carries only the id pair and the text.
    /// </summary>
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mAccId);
		stream.Write(mText);
		return stream.PitchData();
    }
};

/// <summary>
/// Incoming chat inserts mPlayerId between the account id and the text, making it one field longer
/// than MSG_CLIENT2GAME_SEND_TEXTCHAT.
/// </summary>
struct MSG_GAME2CLIENT_SEND_TEXTCHAT
{
    //这个结构体中的字段和客户端协议一样
    public uint mId;
    public uint mAccId;
    public uint mPlayerId;
    public string mText;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mPlayerId);
		stream.Read(out mText);
    }
};

struct MSG_GAME2CLIENT_SENDCARDS
{
    public uint mId;
    public uint mAccId;
	public uint nSort;
    public uint mCount;
    public byte[] mCards;
    /// <summary>
    /// Reads a fixed 16-byte header of four uints with BitConverter, in the machine's byte order,
    /// at offsets 0, 4, 8 and 12. The mCount card bytes that follow the header are then copied out.
    /// </summary>
    public void ConstructFromBytes (byte[] bytes, int size)
    {
        mId = BitConverter.ToUInt32 (bytes, 0);
        mAccId = BitConverter.ToUInt32 (bytes, 4);
        nSort = BitConverter.ToUInt32(bytes, 8);
        mCount = BitConverter.ToUInt32 (bytes, 12);
        // This check guards the copy. With a 30-byte buffer, 14 bytes remain after the header:
        // mCount 14 copies bytes 16 to 29, while mCount 15 throws. A buffer shorter than 16 bytes
        // fails earlier, inside BitConverter.ToUInt32 at offset 12.
        if (mCount > (uint)(bytes.Length - 16))
        {
            throw new ArgumentOutOfRangeException ("bytes", "Card count exceeds message length.");
        }
        // mCards is a new array, so it shares no storage with bytes.
        mCards = new byte[mCount];
        Array.Copy (bytes, 16, mCards, 0, mCount);
    }
};

struct MSG_CLIENTANDGAME_TONG
{
    public uint mId;
    public uint mAccId;
    public uint mPlayerId;
    public TongCard mTongCard;

    /// <summary>
    /// The three header uints sit at offsets 0, 4 and 8 in machine byte order. TongCard reads
    /// everything from offset 12 onward.
    /// </summary>
    public void FromBytes(byte[] bytes)
    {
        mId = BitConverter.ToUInt32(bytes, 0);
        mAccId = BitConverter.ToUInt32(bytes, 4);
        mPlayerId = BitConverter.ToUInt32(bytes, 8);

        mTongCard = new TongCard();
        mTongCard.ReadFromBytes(bytes, 12, false);
    }
    public byte[] ToBytes()
    {
        // The buffer is exactly 12 plus TongCard.GetSize() bytes. WriteToBytes starting at offset
        // 12 must therefore fit within GetSize bytes.
        int size = TongCard.GetSize();

        byte[] bytes = new byte[12 + size];

        // BitConverter.GetBytes of a uint always returns 4 bytes, which matches each copy length
        // of 4.
        byte[] interByte = BitConverter.GetBytes(mId);
        Array.Copy(interByte, 0, bytes, 0, 4);
        interByte = BitConverter.GetBytes(mAccId);
        Array.Copy(interByte, 0, bytes, 4, 4);
        interByte = BitConverter.GetBytes(mPlayerId);
        Array.Copy(interByte, 0, bytes, 8, 4);
        mTongCard.WriteToBytes(bytes, 12);
        return bytes;
    }
};

struct MSG_CLIENT2GAME_REQ_HU
{
    public uint mId;
    public uint mAccId;
    public HuCardStruct mHuCardStruct;
    public byte[] ToBytes()
    {
        // The header here is only 8 bytes (mId and mAccId), and the HuCardStruct size comes from
        // this instance. For example, a GetSize of 20 gives a 28-byte buffer with the struct
        // written at offset 8.
        int size = mHuCardStruct.GetSize();
        int msgSize = 8 + size;
        byte[] buffer = new byte[msgSize];

        byte[] interBuffer = BitConverter.GetBytes(mId);
        Array.Copy(interBuffer, 0, buffer, 0, 4);
        interBuffer = BitConverter.GetBytes(mAccId);
        Array.Copy(interBuffer, 0, buffer, 4, 4);
        mHuCardStruct.WriteToBytes(buffer, 8);
        return buffer;
    }
};

struct MSG_GAME2CLIENT_PLAYER_HU
{
    public uint mId;
    public uint mAccId;
    public QingHu mQinghu;

    public void FromBytes(byte[] bytes)
    {
        mId = BitConverter.ToUInt32(bytes, 0);
        mAccId = BitConverter.ToUInt32(bytes, 4);
        mQinghu = new QingHu();
        // QingHu reads from offset 8, directly after the two uint header fields.
        mQinghu.ReadFromBytes(bytes, 8);
    }

};

struct MSG_GAME2CLIENT_HUANG
{
    public uint mId;
    public uint mAccId;
    public List<PlayerHuData> mPlayerData;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		uint count = 0;
		stream.Read(out count);
		// The list is always created, so a zero count yields an empty list.
		mPlayerData = new List<PlayerHuData>();
		for (var i = 0; i < count; i++)
		{
			PlayerHuData data;
			data = new PlayerHuData();
			// Each PlayerHuData decodes itself from the shared stream. The position where one
			// record ends is where the next one begins, so a record that reads too many or too few
			// bytes shifts all later records.
			data.ReadData(stream);
			mPlayerData.Add(data);
		}
    }
};

struct MSG_GAME2CLIENT_ESCAPE
{
    public uint mId;
    public uint mAccId;
    public uint mPlayerId;

    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		// mPlayerId is the third uint, after the usual id pair.
		stream.Read(out mPlayerId);
    }
};

struct MSG_CENTER2CLIENT_ROOM_INFO
{
    public uint									mId;
    public uint									mAccId;
    public Dictionary<uint, List<RoomData.SmallRoomInfo>> mRoomInfo;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		// The layout has two levels: roomCount groups, each made of a roomId and a smallRoomCount,
		// followed by that many eight-field small-room records.
		mRoomInfo = new Dictionary<uint, List<RoomData.SmallRoomInfo>>();
		uint roomCount = 0;
		stream.Read(out roomCount);
		for (int t = 0; t < (int)roomCount; ++t)
		{
			List<RoomData.SmallRoomInfo> smallRooms = new List<RoomData.SmallRoomInfo>();
			uint roomId = 0;
			uint smallRoomCount = 0;
			stream.Read(out roomId);
			stream.Read(out smallRoomCount);
			for (int i = 0; i < (int)smallRoomCount; ++i)
			{
				RoomData.SmallRoomInfo smallRoomInfo = new RoomData.SmallRoomInfo();
				smallRooms.Add(smallRoomInfo);
				stream.Read(out smallRoomInfo.mGameType);
				stream.Read(out smallRoomInfo.mID);
				stream.Read(out smallRoomInfo.mRoomLevel);
				stream.Read(out smallRoomInfo.mBaseCore);
				stream.Read(out smallRoomInfo.mChargeCore);
				stream.Read(out smallRoomInfo.mMinCore);
				stream.Read(out smallRoomInfo.mMaxCore);
				stream.Read(out smallRoomInfo.mNumPlayers);
			}
            // Assigning through the indexer means a repeated roomId replaces the earlier list
            // instead of throwing, so the last group with that id wins. For example, ids 1, 2, 1
            // leave two keys, and key 1 holds the third group.
            mRoomInfo[roomId] = smallRooms;
		}
    }
};

struct MSG_CLIENT2CENTER_PLAYER_BUY
{
    public uint     mId;
    public uint     mAccId;
    public string   mProductID;
    /// <summary>
    /// The product id is sent as a string after the id pair.
    /// </summary>
    public byte[] ToBytes()
    {
		ByteWriteStream stream = ByteWriteStream.Instance;
		stream.Write(mId);
		stream.Write(mAccId);
		stream.Write(mProductID);
		return stream.PitchData();
    }
};

struct MSG_CENTER2CLIENT_UPDATE_REWARD_STATE
{
    public uint     mId;
    public uint     mAccId;
    public List<RewardInitStatus> mStates;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		uint count = 0;
		stream.Read(out count);
		// mStates is reset to null before the count is checked, so a zero count leaves null and no
		// list from an earlier decode. As in the player-count message, empty means null, not an
		// empty list.
		mStates = null;
		if (count > 0)
		{
			mStates = new List<RewardInitStatus>();
			for (var i = 0; i < count; i++)
			{
				RewardInitStatus data;
				data = new RewardInitStatus();
				stream.Read(out data.id);
				stream.Read(out data.dest);
				stream.Read(out data.money);
				stream.Read(out data.state);
				mStates.Add(data);
			}
		}
    }
};

struct MSG_CENTER2CLIENT_UPDATE_LEADBOARD
{
    public uint     mId;
    public uint     mAccId;
    public uint     mType;
    public uint     mPos;
    public List<LeaderBoardItemData>    mData;
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream stream = ByteReadStream.Instance;
        stream.SetReadData(bytes);
        stream.Read(out mId);
        stream.Read(out mAccId);
        stream.Read(out mType);
        // mType and mPos come before the item count. Each item then has id, num and name, in that
        // order.
        stream.Read(out mPos);
        uint count = 0;
        stream.Read(out count);
		mData = new List<LeaderBoardItemData>();
		for (var i = 0; i < count; i++)
		{
			LeaderBoardItemData data = new LeaderBoardItemData();
			stream.Read(out data.id);
			stream.Read(out data.num);
			stream.Read(out data.name);

			mData.Add(data);
		}
    }
}

struct MSG_CENTER2CLIENT_SYNC_MAILS
{
    public uint     mId;
    public uint     mAccId;
    public List<MessageInfo>    mMsgInfos;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		uint count = 0;
		stream.Read(out count);
		mMsgInfos = new List<MessageInfo>();
		for (var i = 0; i < count; i++)
		{
			// Each mail record has six fields. MSG_CENTER2CLIENT_ADD_MAIL reads the same six in
			// the same order for a single mail, so the two decoders must change together.
			MessageInfo data = new MessageInfo();
			stream.Read(out data.mailId);
			stream.Read(out data.plyaerid);
			stream.Read(out data.playerName);
			stream.Read(out data.title);
			stream.Read(out data.content);
			stream.Read(out data.mIsread);

			mMsgInfos.Add(data);
		}
    }
}
struct MSG_CENTER2CLIENT_SYNC_FRIENDS
{
    public uint     mId;
    public uint     mAccId;
    public List<FriendInfo>    mFriendInfos;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		uint count = 0;
		stream.Read(out count);
		mFriendInfos = new List<FriendInfo>();
		for (var i = 0; i < count; i++)
		{

			// Six fields per friend. The add-friend records below use the same six and add AddId
			// at the end.
			FriendInfo data = new FriendInfo();
            stream.Read(out data.PlayerId);
            stream.Read(out data.PlayerName);
            stream.Read(out data.Playersex);
            stream.Read(out data.Title);
            stream.Read(out data.Winratio);
            stream.Read(out data.HeadIndex);


			mFriendInfos.Add(data);
		}
    }
}

struct MSG_CENTER2CLIENT_SYNC_ADDFRIENDS
{
    public uint     mId;
    public uint     mAccId;
    public List<AddFriendInfo>    mAddFriendInfos;
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		uint count = 0;
		stream.Read(out count);
        mAddFriendInfos = new List<AddFriendInfo>();
		for (var i = 0; i < count; i++)
		{

            AddFriendInfo data = new AddFriendInfo();
            stream.Read(out data.PlayerId);
            stream.Read(out data.PlayerName);
            stream.Read(out data.Playersex);
            stream.Read(out data.Title);
            stream.Read(out data.Winratio);
            stream.Read(out data.HeadIndex);
            // AddId is the seventh field and is read last, after HeadIndex.
            stream.Read(out data.AddId);


            mAddFriendInfos.Add(data);
		}
    }
}
/// <summary>
/// Decodes and encodes an AddFriendInfo with the same seven-field order used in
/// MSG_CENTER2CLIENT_SYNC_ADDFRIENDS. FromBytes and ToBytes must stay mirror images of each other.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct MSG_CLIENT2CENTER_REQ_ADDFRIEND
{
    public uint     mId;
    public uint     mAccId;
    public AddFriendInfo mAddFriendInfo;
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream stream = ByteReadStream.Instance;
        stream.SetReadData(bytes);
        stream.Read(out mId);
        stream.Read(out mAccId);

        mAddFriendInfo = new AddFriendInfo();
        stream.Read(out mAddFriendInfo.PlayerId);
        stream.Read(out mAddFriendInfo.PlayerName);
        stream.Read(out mAddFriendInfo.Playersex);
        stream.Read(out mAddFriendInfo.Title);
        stream.Read(out mAddFriendInfo.Winratio);
        stream.Read(out mAddFriendInfo.HeadIndex);
        stream.Read(out mAddFriendInfo.AddId);
    }
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(mAddFriendInfo.PlayerId);
        stream.Write(mAddFriendInfo.PlayerName);
        stream.Write(mAddFriendInfo.Playersex);
        stream.Write(mAddFriendInfo.Title);
        stream.Write(mAddFriendInfo.Winratio);
        stream.Write(mAddFriendInfo.HeadIndex);
        stream.Write(mAddFriendInfo.AddId);
        return stream.PitchData();
    }
}
struct MSG_CENTER2CLIENT_ADD_MAIL
{
    public uint mId;
    public uint mAccId;
    public MessageInfo mMail;
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream stream = ByteReadStream.Instance;
        stream.SetReadData(bytes);
        stream.Read(out mId);
        stream.Read(out mAccId);
        // Same six-field order as one record of MSG_CENTER2CLIENT_SYNC_MAILS, but without a count
        // prefix.
        mMail = new MessageInfo();
        stream.Read(out mMail.mailId);
        stream.Read(out mMail.plyaerid);
        stream.Read(out mMail.playerName);
        stream.Read(out mMail.title);
        stream.Read(out mMail.content);
        stream.Read(out mMail.mIsread);
    }
}
struct MSG_CLIENT2CENTER_SEND_MAIL
{
    public uint mId;
    public uint mAccId;
    public uint mPlayerID;
    public string m_Title;
    public string m_Content;
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        // mPlayerID is written before the title and content strings.
        stream.Write(mPlayerID);
        stream.Write(m_Title);
        stream.Write(m_Content);
        return stream.PitchData();
    }
}
struct MSG_CLIENT2CENTER_FADEBACK
{
    public uint mId;
    public uint mAccId;
    public string strTitile;
    public string strContent;
    public int mGold;

    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(strTitile);
        stream.Write(strContent);
        // mGold is an int written after the two strings, so it goes through the signed Write
        // overload.
        stream.Write(mGold);
        return stream.PitchData();
    }
}
struct MSG_CLIENT2CENTER_MODIFY_NAME
{
    public uint mId;
    public uint mAccId;
    public string mNewName;
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(mNewName);
        return stream.PitchData();
    }
}
/// <summary>
/// The code and the password are both strings and follow the usual id pair.
/// </summary>
struct MSG_CLIENT2CENTER_COMMIT_INVITECODE
{
    public uint mId;
    public uint mAccId;
    public string mCode;
    public string mPassword;
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(mCode);
        stream.Write(mPassword);
        return stream.PitchData();
    }
}

struct MSG_CLIENT2CENTER_CHAT
{
    public uint mId;
    public uint mAccId;
    public string mContent;

    /// <summary>
    /// Sends only the content string after the id pair.
    /// </summary>
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(mContent);
        return stream.PitchData();
    }
}

/// <summary>
/// The incoming message inserts mIsclear between the account id and the content, a field that
/// MSG_CLIENT2CENTER_CHAT does not send.
/// </summary>
struct MSG_CENTER2CLIENT_CHAT
{
    public uint mId;
    public uint mAccId;
    public uint mIsclear;
    public string mContent;

    public void FromBytes(byte[] bytes)
    {
        ByteReadStream stream = ByteReadStream.Instance;
        stream.SetReadData(bytes);
        stream.Read(out mId);
        stream.Read(out mAccId);
        stream.Read(out mIsclear);
        stream.Read(out mContent);
    }
}

struct MSG_CENTER2CLIENT_USECARD
{
    public uint mId;
    public uint mAccId;
    /// <summary>
    /// mResult is signed, so it is read with the int overload.
    /// </summary>
    public int  mResult;

    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mResult);
    }
};

struct MSG_CENTER2CLIENT_VERSION
{
    public uint mId;
    public uint mAccId;
    public string mversion;
	public string mcontent;
    /// <summary>
    /// Two strings follow the id pair, the version first and then the content.
    /// </summary>
    public void FromBytes(byte[] bytes)
    {
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mversion);
		stream.Read(out mcontent);
    }
};

struct MSG_CENTER2CLIENT_NOTICE
{
	public uint mId;
	public uint mAccId;
	/// <summary>
	/// count is an int here, so a negative value on the wire makes the outer loop run zero times.
	/// </summary>
	public int count;
    public List<SystemData.NotifyData> mListData;
	public void FromBytes(byte[] bytes)
	{
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out count);
        mListData = new List<SystemData.NotifyData>();
		for (int i = 0; i < count; i++)
		{
			SystemData.NotifyData notify=new SystemData.NotifyData();
			stream.Read(out notify.Type);
			stream.Read(out notify.strTitle);
			stream.Read(out notify.strTime);
			stream.Read(out notify.ContentCount);
			// strContent is sized from the ContentCount just read and then filled with that many
			// strings. For example, a ContentCount of 3 reads three strings into indexes 0 to 2.
			notify.strContent = new string[notify.ContentCount];
			for (int j = 0; j < notify.ContentCount; j++)
			{
				stream.Read(out notify.strContent[j]);
			}
			mListData.Add(notify);
		}
	}
};

/// <summary>
/// This is a class, unlike the other messages, so copies of a reference share one instance and a
/// change made through any reference is seen by all.
/// </summary>
class MSG_CLIENT2CENTER_REQPERSONALROOM
{
	public uint     mId;
	public uint     mAccId;
	public uint     mRoomId;
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(mRoomId);
        return stream.PitchData();
    }
};

struct MSG_CENTER2CLIENT_GetURL
{
	public uint mId;
	public uint mAccId;
	public string mcontentIphone;
	public string mcontentPc;
	public string mcontentApk;

	/// <summary>
	/// Three strings follow the id pair. Only their order tells them apart on the wire.
	/// </summary>
	public void FromBytes(byte[] bytes)
	{
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mcontentIphone);
		stream.Read(out mcontentPc);
		stream.Read(out mcontentApk);
	}
};

struct MSG_CENTER2CLIENT_GetTime
{
	public uint mId;
	public uint mAccId;
	public string mcontent;

	/// <summary>
	/// The id pair is followed by one string.
	/// </summary>
	public void FromBytes(byte[] bytes)
	{
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mcontent);
	}
};

/// <summary>
/// Same layout as MSG_CENTER2CLIENT_GetTime: the id pair followed by one string.
/// </summary>
struct MSG_CENTER2CLIENT_SpringMessage
{
	public uint mId;
	public uint mAccId;
	public string mcontent;

	public void FromBytes(byte[] bytes)
	{
		ByteReadStream stream = ByteReadStream.Instance;
		stream.SetReadData(bytes);
		stream.Read(out mId);
		stream.Read(out mAccId);
		stream.Read(out mcontent);
	}
};


struct MSG_CLIENT2CENTER_DEVIdentifier
{
    public uint     mId;
    public uint     mAccId;
    public string   mcontent;

    /// <summary>
    /// Sends one string after the id pair, the same layout as MSG_CLIENT2CENTER_CHAT.
    /// </summary>
    public byte[] ToBytes()
    {
        ByteWriteStream stream = ByteWriteStream.Instance;
        stream.Write(mId);
        stream.Write(mAccId);
        stream.Write(mcontent);
        return stream.PitchData();
    }
};
