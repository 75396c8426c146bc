/*
 * Holds one meld record: a model, a TongCardType and its card values. WriteToBytes stores Model
 * and the type as two 4-byte ints followed by one byte per card. ReadFromBytes reads the same
 * header and then derives from the type how many card bytes follow, adding one for some types when
 * IsTotal is set.
 */
using System.Collections.Generic;
using System.Text;

public class TongCard
{
    static public int       GetSize()   { return 16; }
    public TongCardType     mTongType;

    public int              Model = -1;
    public List<int>        mCard = new List<int>();

    //------------------------------------------------------------------
    public void  WriteToBytes(byte[] bytes, int nPos)
    {
        byte[] bys = System.BitConverter.GetBytes(Model);
        System.Array.Copy(bys, 0, bytes, nPos, 4);

        bys = System.BitConverter.GetBytes((int)mTongType);
        System.Array.Copy(bys, 0, bytes, nPos + 4, 4);

        for (int i= 0; i < mCard.Count; i++)
        {
            // Each card is cast to one byte, so only its low 8 bits are kept.
            bytes[nPos + 8 + i] = (byte)mCard[i];
        }
    }

    //是否统计扣了多少钱，对碰不参与钱的统计
    public void ReadFromBytes(byte[] bytes, int nPos, bool IsTotal)
    {
        Model = System.BitConverter.ToInt32(bytes, nPos);
        mTongType    = (TongCardType)System.BitConverter.ToInt32(bytes, nPos + 4);
        mCard.Clear();

        int nCnt = 0;
        // A type not listed here leaves nCnt at 0, and mCard stays empty.
        switch (mTongType)
        {
            case TongCardType.DUI:
                nCnt = 2; break;

            case TongCardType.ZHAO:
                nCnt = 3; break;

            case TongCardType.TONG:
            case TongCardType.KAIFAN:
                nCnt = 4; break;

            case TongCardType.ADDFAN:
            case TongCardType.DOUBLETONG:
                nCnt = 5; break;
        }

        if (IsTotal)
        {
            // With IsTotal, DUI reads 3 card bytes, ZHAO 4 and KAIFAN 5; ZHAO, for example, reads
            // nPos+8 to nPos+11. TONG, ADDFAN and DOUBLETONG are unchanged.
            if (mTongType == TongCardType.DUI || mTongType == TongCardType.ZHAO || mTongType == TongCardType.KAIFAN)
            {
                nCnt++;
            }
        }

        for (int i = 0; i < nCnt; i++)
        {
            mCard.Add(bytes[nPos + 8 + i]);
        }

    }
}
