/*
 * Holds one player's hu result (player id, money, reputation and HuType). It is filled either from
 * a byte array at offsets 0, 4, 8 and 12, which spans the 16 bytes GetSize reports, or field by
 * field from a ByteReadStream in the same order.
 */
using System;

public struct PlayerHuData
{
    static public int GetSize()
    {
        return 16;
    }

    public void ReadFromBytes(byte[] bytes, int nPos)
    {
        mPlayerID  = System.BitConverter.ToUInt32(bytes, nPos);
        mMoney     = System.BitConverter.ToInt32(bytes, nPos + 4);
        Reputation = System.BitConverter.ToInt32(bytes, nPos + 8);
        mHuType    = (HuType)System.BitConverter.ToInt32(bytes, nPos + 12);
    }

    public void ReadData(ByteReadStream stream)
    {
        stream.Read(out mPlayerID);
        stream.Read(out mMoney);
        stream.Read(out Reputation);

        // The hu type arrives as an unsigned value and is cast, where ReadFromBytes casts a signed
        // int.
        uint nHuType = 0;
        stream.Read(out nHuType);
        mHuType = (HuType)nHuType;
    }

    public uint mPlayerID;
    public int mMoney;
    public int Reputation;
    public HuType mHuType;
}
