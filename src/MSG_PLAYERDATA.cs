/*
 * Defines the byte layouts of several center-server messages: swapping a tong card and its result,
 * quick match results, match info and quick registration replies. The swap request packs and
 * unpacks itself with BitConverter at fixed offsets. The other structs read or write their fields
 * in order through the shared ByteReadStream or ByteWriteStream instance, so the order of calls in
 * each method is the byte order on the wire.
 */
using System;
using System.Text;
using NetWork;

//交换红中
struct MSG_CLIENT2CENTER_SWAPTONG
{
    public uint mId;                       //身份验证id
    public uint mAccId;
    public uint mFlag;                      //标志是一次交换还是二次交换 一次为 0 二次为 1
    public TongCard mTongCard;

    public void FromBytes(byte[] bytes)
    {
        // Offsets are fixed: the id is at 0, the account id at 4 and the flag at 8, each a 4-byte
        // uint, and the card starts at 12; BitConverter uses the machine's byte order.
        mId = BitConverter.ToUInt32(bytes, 0);
        mAccId = BitConverter.ToUInt32(bytes, sizeof(uint));
        mFlag = BitConverter.ToUInt32(bytes, 2 * sizeof(uint));
        mTongCard = new TongCard();
        mTongCard.ReadFromBytes(bytes, 3 * sizeof(uint), false);
    }

    public byte[] ToBytes()
    {
        int cardSize = TongCard.GetSize();
        // The buffer is 12 header bytes plus TongCard.GetSize(), so WriteToBytes at offset 12
        // fills the rest. mTongCard must be set before this call because it is dereferenced.
        byte[] buff = new byte[cardSize + 3 * sizeof(uint)];
        byte[] data = BitConverter.GetBytes(mId);
        Array.Copy(data, 0, buff, 0, sizeof(uint));
        data = BitConverter.GetBytes(mAccId);
        Array.Copy(data, 0, buff, sizeof(uint), sizeof(uint));
        data = BitConverter.GetBytes(mFlag);
        Array.Copy(data, 0, buff, 2 * sizeof(uint), sizeof(uint));

        mTongCard.WriteToBytes(buff, 3 * sizeof(uint));
        return buff;
    }
}
//交换红中结果
struct MSG_CENTER2CLIENT_REQSWAPTONGRESULT
{
    public uint mId;
    public uint mAccid;
    public uint mResult;            //0表示成功，非0表示失败，返回的错误码
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream rs = ByteReadStream.Instance;
        // The reader is one shared instance, so SetReadData must come first, and the reads must
        // follow in wire order before another message reuses it.
        rs.SetReadData(bytes);

        rs.Read(out mId);
        rs.Read(out mAccid);
        rs.Read(out mResult);
    }
}
//请求交换红中
struct MSG_CLIENT2CENTER_REQSWAPTONG
{
    public uint mId;                    //身份验证 id;
    public uint mAccid;                     //交换的玩家的accid
    public byte[] ToBytes()
    {
       
        ByteWriteStream ws = ByteWriteStream.Instance;

        ws.Write(mId);
        ws.Write(mAccid);
        return ws.PitchData();
    }

}
//快速比赛结果
struct MSG_CENTER2CLIENT_QUIKEMATCHRESULT
{
    public uint mId;    //身份验证 id;
    public uint mAccid;
    public string mResult;
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream rs = ByteReadStream.Instance;
        rs.SetReadData(bytes);

        rs.Read(out mId);
        rs.Read(out mAccid);
        rs.Read(out mResult);
    }
}

//比赛信息提示
struct MSG_CENTER2CLIENT_MATCHMESSAGE
{
    public uint mId;
    public uint mAccid;
    public string mInfo;
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream rs = ByteReadStream.Instance;
        rs.SetReadData(bytes);

        rs.Read(out mId);
        rs.Read(out mAccid);
        rs.Read(out mInfo);
    }
}
//快速注册返回
struct MSG_CENTER2CLIENT_QUIKEREGSTER
{
    public uint mId;                     //身份验证 id;
    public uint mAccid;                  //账号id
    public string mAccountname;          //账号
    public string mPassword;             //密码
    public void FromBytes(byte[] bytes)
    {
        ByteReadStream rs = ByteReadStream.Instance;
        rs.SetReadData(bytes);

        rs.Read(out mId);
        rs.Read(out mAccid);
        rs.Read(out mAccountname);
        rs.Read(out mPassword);
    }
}
