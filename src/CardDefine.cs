/*
 * Builds the lookup tables for a mahjong deck: link triples of models, the list of links each
 * model belongs to, 29 display entries, a table from deck position to display entry and a table
 * from deck position to a model value. The constructor fills them in a fixed order, because each
 * model's link list is derived from the link triples. GetCardShow resolves a deck position through
 * mTotalCard into mCardShow. SetJingType rewrites the types of four display entries in place, so
 * later lookups see the chosen mode, while SetCardModel overwrites single entries of the
 * position-to-model table.
 */
using UnityEngine;

class  CardDefine
{
    //麻将对象
    //所有麻将的模型及其属性
    public CardShow[]   mCardShow;

    //麻将模型的属性
    public CardModel[]  mCardModel;

    //麻将之间的联系属性
    public CardLink[]   mCardLink;

    //一副麻将112张 对应的模型索引
    //根据这个数组可以得到对应索引数的说明
    public int[]        mTotalCard;
    /// <summary>
    /// Starts as i / 5 for every position, so each run of five deck positions shares one value from
    /// 0 to 22; SetCardModel can overwrite single entries afterwards.
    /// </summary>
    public int[]        mCardIndexToModel;
    //--------------------------------------------------

    public CardDefine()
    {
        //建立麻将之间的联系
        InitCardLink();
        // Must run after InitCardLink, since it walks mCardLink and would hit a null array if the
        // link triples were not built yet.
        InitCardModel();

        // Independent of the link tables; the types it gives entries 4, 13, 23 and 24 equal those
        // of the JingType.NONE branch of SetJingType, so before any SetJingType call the deck
        // behaves as NONE.
        InitCardShow();
        InitTotalCard();
        InitCardIndexToModel();
    }

    //设置是否京翻倍模式
    public void SetJingType(JingType jType)
    {
        // Only NONE restores the plain types; every other JingType value takes the else branch.
        if (jType == JingType.NONE)
        {
            // Entries 4 and 13 are the base Yi and Jiu faces, and 23 and 24 are their Hua variants
            // on the same models.
            mCardShow[4].mType = CardType.BLACK;
            mCardShow[13].mType = CardType.BLACK;

            mCardShow[23].mType = CardType.BLACKFLOWER;
            mCardShow[24].mType = CardType.BLACKFLOWER;
        }
        else
        {
            mCardShow[4].mType = CardType.JING;
            mCardShow[13].mType = CardType.JING;

            mCardShow[23].mType = CardType.FLOWERJING;
            mCardShow[24].mType = CardType.FLOWERJING;
        }
    }

    /// <summary>
    /// Two-step lookup from deck position to display entry: position 62 reads mTotalCard[62] = 4
    /// and returns Yi, while position 60 reads 23 and returns HuaYi. An index outside mTotalCard
    /// throws IndexOutOfRangeException.
    /// </summary>
    public CardShow GetCardShow(int index)
    {
        int nIndex = mTotalCard[index];
        return mCardShow[nIndex];
    }

    //设置此牌的 模型类型
    public void SetCardModel(int cardIndex, int nModel)
    {
        // Changes only this table; mTotalCard and GetCardShow are unaffected.
        mCardIndexToModel[cardIndex] = nModel;
    }

    //private:-------------------------------------------------
    void SetModel(int model, int nLinkIndex)
    {
        //有几个连接关系
        int nLen = 0;
        // A model with no link registered yet has a null list, which counts here as zero links.
        if (mCardModel[model].mLinkIndex != null)
        {
            nLen = mCardModel[model].mLinkIndex.Length;
        }

        // Grows the list by exactly one per call by copying into a fresh array, so a model's links
        // keep the order in which they were added.
        int[] newLinks = new int[nLen+1];
        for (int i=0; i<nLen; i++)
        {
            newLinks[i] = mCardModel[model].mLinkIndex[i];
        }

        //加上新的联系关系
        newLinks[nLen] = nLinkIndex;

        mCardModel[model].mLinkIndex = newLinks;
    }

    void InitCardModel()
    {
        // Models are indexed directly by their CardModelType value, so every model value used in
        // mCardLink must be below 23 or SetModel throws.
        mCardModel = new CardModel[23];

        // Registers each link under its three models in ascending link order, so WU, which appears
        // in links 2, 6, 7 and 8, ends with mLinkIndex {2, 6, 7, 8}. LAI_ZI is in no link and
        // keeps a null mLinkIndex.
        for (int i=0; i<mCardLink.Length; i++)
        {
            SetModel(mCardLink[i].mModelIndex[0], i);
            SetModel(mCardLink[i].mModelIndex[1], i);
            SetModel(mCardLink[i].mModelIndex[2], i);
        }
    }

    void InitCardShow()
    {
        // Entries 0 to 22 give one face per distinct model. Entries 23 to 28 reuse the models YI,
        // JIU, SAN, WU, QI and LAI_ZI with another type and name, so mModelIndex alone cannot tell
        // a base face from its variant.
        mCardShow = new CardShow[29];

        mCardShow[0].mModelIndex  = (int)CardModelType.SHANG;
        mCardShow[0].mType        = CardType.RED;
        mCardShow[0].mName        = "Shang";
        mCardShow[0].mLName       = "LShang";

        mCardShow[1].mModelIndex  = (int)CardModelType.DA;
        mCardShow[1].mType        = CardType.RED;
        mCardShow[1].mName        = "Da";
        mCardShow[1].mLName       = "LDa";

        mCardShow[2].mModelIndex  = (int)CardModelType.REN;
        mCardShow[2].mType        = CardType.RED;
        mCardShow[2].mName        = "Ren";
        mCardShow[2].mLName       = "LRen";

        mCardShow[3].mModelIndex  = (int)CardModelType.KONG;
        mCardShow[3].mType        = CardType.BLACK;
        mCardShow[3].mName        = "Kong";
        mCardShow[3].mLName = "LKong";

        mCardShow[4].mModelIndex  = (int)CardModelType.YI;
        mCardShow[4].mType        = CardType.BLACK;
        mCardShow[4].mName        = "Yi";
        mCardShow[4].mLName       = "LYi";

        mCardShow[5].mModelIndex  = (int)CardModelType.JI;
        mCardShow[5].mType        = CardType.BLACK;
        mCardShow[5].mName        = "Ji";
        mCardShow[5].mLName       = "LJi";

        mCardShow[6].mModelIndex  = (int)CardModelType.HUA;
        mCardShow[6].mType        = CardType.BLACK;
        mCardShow[6].mName        = "Hua";
        mCardShow[6].mLName       = "LHua";

        mCardShow[7].mModelIndex  = (int)CardModelType.SAN;
        // SAN, QI and WU (entries 7, 9 and 20) start as JING, and SetJingType never touches them;
        // only entries 4, 13, 23 and 24 switch with the mode.
        mCardShow[7].mType        = CardType.JING;
        mCardShow[7].mName        = "San";
        mCardShow[7].mLName       = "LSan";

        mCardShow[8].mModelIndex  = (int)CardModelType.QIAN;
        mCardShow[8].mType        = CardType.BLACK;
        mCardShow[8].mName        = "Qian";
        mCardShow[8].mLName       = "LQian";

        mCardShow[9].mModelIndex  = (int)CardModelType.QI;
        mCardShow[9].mType        = CardType.JING;
        mCardShow[9].mName        = "Qi";
        mCardShow[9].mLName       = "LQi";

        mCardShow[10].mModelIndex = (int)CardModelType.SHI;
        mCardShow[10].mType       = CardType.BLACK;
        mCardShow[10].mName       = "Shi";
        mCardShow[10].mLName      = "LShi";

        mCardShow[11].mModelIndex = (int)CardModelType.TU;
        mCardShow[11].mType       = CardType.BLACK;
        mCardShow[11].mName       = "Tu";
        mCardShow[11].mLName      = "LTu";

        mCardShow[12].mModelIndex = (int)CardModelType.BA;
        mCardShow[12].mType       = CardType.BLACK;
        mCardShow[12].mName       = "Ba";
        mCardShow[12].mLName      = "LBa";

        mCardShow[13].mModelIndex = (int)CardModelType.JIU;
        mCardShow[13].mType       = CardType.BLACK;
        mCardShow[13].mName       = "Jiu";
        mCardShow[13].mLName      = "LJiu";

        mCardShow[14].mModelIndex = (int)CardModelType.ZI;
        mCardShow[14].mType       = CardType.BLACK;
        mCardShow[14].mName       = "Zi";
        mCardShow[14].mLName      = "LZi";

        mCardShow[15].mModelIndex = (int)CardModelType.KE;
        mCardShow[15].mType       = CardType.RED;
        mCardShow[15].mName       = "Ke";
        mCardShow[15].mLName      = "LKe";

        mCardShow[16].mModelIndex = (int)CardModelType.ZHI;
        mCardShow[16].mType       = CardType.RED;
        mCardShow[16].mName       = "Zhi";
        mCardShow[16].mLName      = "LZhi";

        mCardShow[17].mModelIndex = (int)CardModelType.LI;
        mCardShow[17].mType       = CardType.RED;
        mCardShow[17].mName       = "Li";
        mCardShow[17].mLName      = "LLi";

        mCardShow[18].mModelIndex = (int)CardModelType.ER;
        mCardShow[18].mType       = CardType.BLACK;
        mCardShow[18].mName       = "Er";
        mCardShow[18].mLName      = "LEr";

        mCardShow[19].mModelIndex = (int)CardModelType.SI;
        mCardShow[19].mType       = CardType.BLACK;
        mCardShow[19].mName       = "Si";
        mCardShow[19].mLName      = "LSi";

        mCardShow[20].mModelIndex = (int)CardModelType.WU;
        mCardShow[20].mType       = CardType.JING;
        mCardShow[20].mName       = "Wu";
        mCardShow[20].mLName = "LWu";

        mCardShow[21].mModelIndex = (int)CardModelType.LIU;
        mCardShow[21].mType       = CardType.BLACK;
        mCardShow[21].mName       = "Liu";
        mCardShow[21].mLName      = "LLiu";

        mCardShow[22].mModelIndex = (int)CardModelType.LAI_ZI;
        mCardShow[22].mType       = CardType.FLOWERJING;
        mCardShow[22].mName       = "Laizi";
        mCardShow[22].mLName = "LLaizi";



        // mTotalCard refers to these variant entries by index, so reordering mCardShow would
        // change which faces the deck contains.
        mCardShow[23].mModelIndex = (int)CardModelType.YI;
        mCardShow[23].mType       = CardType.BLACKFLOWER;
        mCardShow[23].mName       = "HuaYi";
        mCardShow[23].mLName      = "LHuaYi";

        mCardShow[24].mModelIndex = (int)CardModelType.JIU;
        mCardShow[24].mType       = CardType.BLACKFLOWER;
        mCardShow[24].mName       = "HuaJiu";
        mCardShow[24].mLName      = "LHuaJiu";
        
        mCardShow[25].mModelIndex = (int)CardModelType.SAN;
        mCardShow[25].mType       = CardType.FLOWERJING;
        mCardShow[25].mName       = "HuaSan";
        mCardShow[25].mLName      = "LHuaSan";

        mCardShow[26].mModelIndex = (int)CardModelType.WU;
        mCardShow[26].mType       = CardType.FLOWERJING;
        mCardShow[26].mName       = "HuaWu";
        mCardShow[26].mLName      = "LHuaWu";

        mCardShow[27].mModelIndex = (int)CardModelType.QI;
        mCardShow[27].mType       = CardType.FLOWERJING;
        mCardShow[27].mName       = "HuaQi";
        mCardShow[27].mLName      = "LHuaQi";

        mCardShow[28].mModelIndex = (int)CardModelType.LAI_ZI;
        mCardShow[28].mType       = CardType.FLOWERJING;
        mCardShow[28].mName       = "BeiMian";
        mCardShow[28].mLName = "BeiMian";
    }

    void InitCardLink()
    {
        // InitCardModel reads elements 0, 1 and 2 of every triple, so each link must hold exactly
        // three model values.
        mCardLink = new CardLink[14];

        //数字相邻
        mCardLink[0].mModelIndex    = new int[]{ (int)CardModelType.SHANG   ,(int)CardModelType.DA      ,(int)CardModelType.REN     };
        // Links 0 to 5 are disjoint triples covering 18 models; ZI, KE, ER and ZHI appear only in
        // the window links further down.
        mCardLink[1].mModelIndex    = new int[]{ (int)CardModelType.HUA     ,(int)CardModelType.BA      ,(int)CardModelType.SAN     };
        mCardLink[2].mModelIndex    = new int[]{ (int)CardModelType.QIAN    ,(int)CardModelType.WU      ,(int)CardModelType.QI      };
        mCardLink[3].mModelIndex    = new int[]{ (int)CardModelType.LIU     ,(int)CardModelType.JIU     ,(int)CardModelType.TU      };
        mCardLink[4].mModelIndex    = new int[]{ (int)CardModelType.SI      ,(int)CardModelType.LI      ,(int)CardModelType.SHI     };
        mCardLink[5].mModelIndex    = new int[]{ (int)CardModelType.KONG    ,(int)CardModelType.YI      ,(int)CardModelType.JI      };


        //同类型相邻
        mCardLink[6].mModelIndex    = new int[]{ (int)CardModelType.BA      ,(int)CardModelType.ZI      ,(int)CardModelType.WU      };
        // Together with link 6, links 6 to 13 are a window of three sliding one step along BA, ZI,
        // WU, KE, ER, ZHI, LIU, SI, LI, JIU; for example, link 8 is WU, KE, ER and link 9 is KE,
        // ER, ZHI.
        mCardLink[7].mModelIndex    = new int[]{ (int)CardModelType.ZI      ,(int)CardModelType.WU      ,(int)CardModelType.KE      };
        mCardLink[8].mModelIndex    = new int[]{ (int)CardModelType.WU      ,(int)CardModelType.KE      ,(int)CardModelType.ER      };
        mCardLink[9].mModelIndex    = new int[]{ (int)CardModelType.KE      ,(int)CardModelType.ER      ,(int)CardModelType.ZHI     };
        mCardLink[10].mModelIndex    = new int[]{ (int)CardModelType.ER      ,(int)CardModelType.ZHI     ,(int)CardModelType.LIU     };
        mCardLink[11].mModelIndex    = new int[]{ (int)CardModelType.ZHI     ,(int)CardModelType.LIU     ,(int)CardModelType.SI      };
        mCardLink[12].mModelIndex    = new int[]{ (int)CardModelType.LIU     ,(int)CardModelType.SI      ,(int)CardModelType.LI      };
        mCardLink[13].mModelIndex    = new int[]{ (int)CardModelType.SI      ,(int)CardModelType.LI      ,(int)CardModelType.JIU     };
    }

    void InitTotalCard()
    {
        // Maps each deck position to a mCardShow index. For YI, JIU, SAN, WU and QI, the base face
        // takes three positions and its Hua variant two: positions 60 and 61 hold HuaYi (23) and
        // positions 62 to 64 hold Yi (4), so these models still fill five positions, like the
        // faces listed five times.
        mTotalCard = new int[]{
                                  0,  0,  0,  0,  0,
                                  1,  1,  1,  1,  1,
                                  2,  2,  2,  2,  2,
                                  15, 15, 15, 15, 15,
                                  16, 16, 16, 16, 16,
                                  17, 17, 17, 17, 17,

                                  3,  3,  3,  3,  3,
                                  5,  5,  5,  5,  5,
                                  6,  6,  6,  6,  6,
                                  8,  8,  8,  8,  8,
                                  14, 14, 14, 14, 14,
                                  11, 11, 11, 11, 11,

                                  23, 23,
                                  4,  4,  4,
                                  10, 10, 10, 10, 10,
                                  18, 18, 18, 18, 18,
                                  19, 19, 19, 19, 19,
                                  21, 21, 21, 21, 21,
                                  24, 24,
                                  13, 13, 13,
                                  26, 26,
                                  20, 20, 20,
                                  12, 12, 12, 12, 12,
                                  25, 25,
                                  7,  7,  7,
                                  27, 27,
                                  9,  9,  9,
                                  22, 22,
                                  28};
    }

    void InitCardIndexToModel()
    {
        mCardIndexToModel = new int[112];

        for (int i=0; i<112; i++)
        {
            // Dividing by five gives positions 0 to 4 the value 0, position 7 the value 1 and
            // positions 110 and 111 the value 22, so the last group holds only two positions.
            mCardIndexToModel[i] = i / 5;
        }
    }
}
