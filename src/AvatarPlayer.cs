/*
 * Tracks the local player's hand and turns server check prompts into on-screen choices and
 * outgoing requests for tong, zhao, dui, hu and swap steps. Dealt and drawn cards go into
 * m_CurCardArray at slot card index / 5, and each slot is kept sorted; tong, out, swap and reset
 * events remove or add cards there. A check prompt rebuilds a candidate list from the hand and the
 * melds in m_TongList and shows it on the bound table UI with a clock; a later Selet or Accept
 * call sends back the entry at the index the panel returned from that same list. An empty
 * candidate list is answered at once with a continue request. Every request is a message struct
 * serialised to bytes and passed to Net.msInstance.SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;
using NetWork;

/// <summary>
/// Player subclass that registers itself as GameManager.MainPlayer on construction, so constructing
/// a second instance replaces that registration with the newer object.
/// </summary>
public class AvatarPlayer : Player
{
   /// <summary>
   /// Allocates one empty list for every slot up to MAX_INDEX, so later code can Add, Remove or
   /// read Count on any slot without a null check. The three candidate lists also start empty, so a
   /// Selet call made before any prompt fails on the index rather than on a null list.
   /// </summary>
   public AvatarPlayer()
    {
        GameManager.MainPlayer = this;
        m_CurCardArray = new List<int>[(int)g_cbCardIndex.MAX_INDEX];
        for ( int nIndex = 0; nIndex < (int)g_cbCardIndex.MAX_INDEX; ++nIndex )
        {
            m_CurCardArray[nIndex] = new List<int>();
        }
        m_MayTongList = new List<TongCard>();
        m_SwapTongList = new List<TongCard>();
        m_SwapUpTongList = new List<TongCard>();
    }

    /// <summary>
    /// The hand, grouped by card index / 5: cards 10, 12 and 14 all land in slot 2. Each slot is
    /// sorted after every add, which GetSpliteNum and FillSpliteTongList rely on to find contiguous
    /// runs. The slot at INDEX_CARD_INDEX_JING holds the cards whose index / 5 equals that slot,
    /// and the tong builders draw extra cards from it.
    /// </summary>
    private List<int>[] m_CurCardArray;
    /// <summary>
    /// Candidates for the current tong or zhao prompt. SeletTong reads the entry at the panel's
    /// index, so the list must stay unchanged between showing the panel and the selection.
    /// </summary>
    private List<TongCard> m_MayTongList;
    /// <summary>
    /// Hand-side swap choices built on swap result 1; SeletSwapTong with flag 1 reads from here.
    /// </summary>
    private List<TongCard> m_SwapTongList;
    /// <summary>
    /// Meld-side swap choices built on swap result 3; SeletSwapTong with flag 2 reads from here.
    /// </summary>
    private List<TongCard> m_SwapUpTongList;
    /// <summary>
    /// May be null. Every UI call is guarded, so hand and money state still change when no panel is
    /// bound, and SetAvatarPlayerUI replays that state later.
    /// </summary>
    private MainPlayerTableUI mUI;
    private uint mGameMoney;
    private uint mBaseMoney;
    private uint mGameType;
    private uint mTableID;
    /// <summary>
    /// True from OnSendCards until OnPlayerHu or OnCardHuang. In this class it is read only by
    /// AutoOutCard, to refuse turning auto play on outside a round.
    /// </summary>
    private bool mIsInGame;
    private int mAutoOutCardIndex = -1;
    /// <summary>
    /// The hand-side and meld-side entries last chosen through SeletSwapTong. Swap results 3 and 4
    /// read them, so the matching selections have to be made before those results are handled.
    /// </summary>
    private TongCard mSwapDownTong = new TongCard();
    private TongCard mSwapUpTong = new TongCard();
    
    public bool IsInGame
    {
        get { return mIsInGame; }
    }
    /// <summary>
    /// Like the other table properties below, the setter stores the value first and pushes it to
    /// the UI only if one is bound. Values set before binding are not lost, because
    /// SetAvatarPlayerUI copies all of them onto the panel.
    /// </summary>
    public uint GameMoney
    {
        get { return mGameMoney;  }
        set
        {
            mGameMoney = value;
            if (mUI != null)
            {
                mUI.GameMoney = mGameMoney;
            }
        }
    }

    /// <summary>
    /// Write-only. Turning auto play on while no round is in progress shows a dialog and sends
    /// nothing; turning it off is always sent. The flag goes out as 1 or 0 in mIsAutoCard, and no
    /// local field changes here, so any local auto state depends on later server events.
    /// </summary>
    public bool AutoOutCard
    {
        set
        {
            if( value == true && mIsInGame == false )
            {
                GameManager.sGameFunctionMgr.Show( "还没开始游戏，不能托管", MessageBox.DialogType.OK, null, null );
                return;
            }
            MSG_CLIENT2GAME_REQ_AUTOCARD msg;
            msg.mAccId = Net.msInstance.GetAccID();
            msg.mId = (uint)MSGID.MSG_CLIENT2GAME_REQ_AUTOCARD;
            msg.mIsAutoCard = ( uint )( value == true ? 1 : 0 );
            int size = 0;
            // The converter reports the byte count through size, and that count rather than the
            // array length is what gets sent.
            byte[] pData = StructConvert.StructToBytes( msg, out size );
            Net.msInstance.SendMessage( pData, size );
        }
    }

    /// <summary>
    /// Same store-then-push pattern as GameMoney; the stored game type is replayed on binding.
    /// </summary>
    public uint GameType
    {
        get { return mGameType; }
        set
        {
            mGameType = value;
            if (mUI != null)
            {
                mUI.GameType = value;

            }
        }
    }

    public uint BaseMoney
    {
        get { return mBaseMoney; }
        set
        {
            mBaseMoney = value;
            if (mUI != null)
            {
                mUI.BaseMoney = value;
            }
        }
    }

    /// <summary>
    /// The table id is shown on the panel as PersonalRoomId.
    /// </summary>
    public uint TableId
    {
        get { return mTableID; }
        set
        {
            mTableID = value;
            if (mUI != null)
            {
                mUI.PersonalRoomId = mTableID;
            }
        }
    }

    /// <summary>
    /// Binds or unbinds the table panel. On a non-null panel it redraws the hand from
    /// m_CurCardArray and copies money, game type, base money and table id, so the panel matches
    /// current state whenever it is bound mid-round. Passing null only unbinds; nothing is cleared.
    /// </summary>
    public void SetAvatarPlayerUI(MainPlayerTableUI ui)
    {
        mUI = ui;
        if (mUI != null)
        {
            mUI.ResetCardGroup(m_CurCardArray);
            mUI.GameMoney = mGameMoney;
            mUI.GameType = mGameType;
            mUI.BaseMoney = mBaseMoney;
            mUI.PersonalRoomId = mTableID;
            // The double option is on only when the player data reports at least one double card
            // and the current room id is not 105; otherwise it is set off, so rebinding always
            // recomputes it rather than keeping the old panel value.
            if(GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard > 0 && GameManager.msRoomData.GetCurrentRoomId() != 105) {
                mUI.Double = true;
            }
            else {
                mUI.Double = false;
            }
        }
    }
    /// <summary>
    /// Only sends the out-card request. The hand and the UI are left as they are; OnOutCard removes
    /// the card from its slot and hides the out button when that event arrives.
    /// </summary>
    public void OutCard(int nCardIndex)
    {
        MSG_CLIENT2GAME_REQ_OUTCARD msg;
        msg.mId = (uint)MSGID.MSG_CLIENT2GAME_REQ_OUTCARD;

        msg.mAccId = Net.msInstance.GetAccID();
        msg.mCardIndex = (uint)nCardIndex;
        int size = 0;

        byte[] pData = StructConvert.StructToBytes( msg, out size );
        Net.msInstance.SendMessage( pData, size );
    }
    /// <summary>
    /// Index -1 means the player declined and a continue request is sent; any other index picks the
    /// entry from m_MayTongList as built by the last HandleInCardTongList or HandleOutCardTongList.
    /// PlayerID fills both the account and player fields of this message, unlike the requests that
    /// use GetAccID. The clock is hidden on both paths.
    /// </summary>
    public void SeletTong(int index)
    {
        if (index == -1)
        {
            NotifyContinue();
        }
        else
        {
            TongCard card = m_MayTongList[index];
            MSG_CLIENTANDGAME_TONG msg;
            msg.mId = (uint)MSGID.MSG_CLIENTANDGAME_TONG;
            msg.mAccId = PlayerID;
            msg.mPlayerId = PlayerID;
            msg.mTongCard = card;
            byte[] pData = msg.ToBytes();
            Net.msInstance.SendMessage(pData, pData.Length);
        }
        HideClock();
    }
    /// <summary>
    /// Accepting sends the hu request with the structure from GameManager.CardLog.GetHuCard, the
    /// same call whose result filled the hu panel in OnNotifyCheckHu. Declining sends a continue
    /// request instead. The clock is hidden either way.
    /// </summary>
    public void AcceptHu(bool isHu)
    {
        if (isHu)
        {
            MSG_CLIENT2GAME_REQ_HU msg;
            msg = new MSG_CLIENT2GAME_REQ_HU();
            msg.mId = (uint)MSGID.MSG_CLIENT2GAME_REQ_HU;
            msg.mAccId = PlayerID;
            msg.mHuCardStruct = GameManager.CardLog.GetHuCard();
            byte[] pData = msg.ToBytes();
            Net.msInstance.SendMessage(pData, pData.Length);
        }
        else
        {
           NotifyContinue();
        }

        HideClock();
    }
    /// <summary>
    /// Marks the player READIED and records IsUseDoubleCard locally before sending, so the ready
    /// state shows without waiting for a reply. The double choice is sent as 1 or 0.
    /// </summary>
    public void NotifyReady(bool IsDouble)
    {
        ReadyState = ReadyBase.ReadyState.READIED;

        MSG_CLIENT2GAME_READY msg;

        msg.mId = (uint)MSGID.MSG_CLIENT2GAME_READY;
        msg.mAccId = Net.msInstance.GetAccID();
        if(IsDouble )
        {
            msg.mUseDoubleCard= 1;
        }
        else
        {
            msg.mUseDoubleCard = 0;
        }
        IsUseDoubleCard = IsDouble;
        int size = 0;
        byte[] pData = StructConvert.StructToBytes(msg, out size);
        Net.msInstance.SendMessage(pData, size);
    }

    /// <summary>
    /// 发给服务器请求继续游戏
    /// </summary>
    public void NotifyContinue()
    {
        MSG_CLIENT2GAME_CONTINUE msg;
        msg.mId = (uint)MSGID.MSG_CLIENT2GAME_CONTINUE;
        msg.mAccId = Net.msInstance.GetAccID();
        int size = 0;
        byte[] pData = StructConvert.StructToBytes(msg, out size);
        Net.msInstance.SendMessage(pData, size);
    }

    /// <summary>
    /// Empty override with no base call, so the base OnReady behaviour does not run for this
    /// player.
    /// </summary>
    public override void OnReady(bool isDouble)
    {        
    }
    /// <summary>
    /// Opening deal. Each of the first num bytes of cards goes into slot card / 5, e.g. card 23
    /// goes to slot 4; then every slot with more than one card is sorted. It requires num no larger
    /// than cards.Length and every card / 5 below MAX_INDEX. Slots are appended to, not cleared, so
    /// cards left from an earlier round stay unless ClearGameData ran first. Setting mIsInGame here
    /// is what allows AutoOutCard to be turned on.
    /// </summary>
    public void OnSendCards(byte[] cards, int num, uint sort)
    {
        ReadyState = ReadyBase.ReadyState.HIDE;
        mIsInGame = true;
        for( int i = 0; i < num; ++i )
        {
            int index = cards[i] / 5;
            m_CurCardArray[index].Add( cards[i] );
        }
        for ( int i = 0; i < (int)g_cbCardIndex.MAX_INDEX; ++i)
        {
            if( m_CurCardArray[ i ].Count > 1 )
            {
                m_CurCardArray[i].Sort();
            }
        }
        if( mUI != null )
        {
            mUI.ResetCardGroup( m_CurCardArray );
        }
        // Convert.ToInt32 on a uint throws OverflowException for values above int.MaxValue.
        SendCards = System.Convert.ToInt32( sort );
    }
    /// <summary>
    /// Check for a tong from the player's own hand; candidates come only from the hand and existing
    /// melds, not from a table card.
    /// </summary>
    public void OnNotifyCheckTong()
    {
        HandleInCardTongList();
    }

    /// <summary>
    /// Clears and refills m_MayTongList: plain tongs from FillTongList first, then double and add
    /// entries from FillDoubleTongList, and that order fixes the indices the panel returns. With no
    /// candidates a continue request goes out at once and no clock starts. Otherwise the panel
    /// opens with card index -1, meaning no table card, a 19.5 second value and a 20 second clock;
    /// with no UI bound nothing is shown and nothing is sent.
    /// </summary>
    void HandleInCardTongList()
    {
        m_MayTongList.Clear();
        FillTongList();
        FillDoubleTongList();
        if (m_MayTongList.Count == 0)
        {
            NotifyContinue();
            Debug.Log("Server Check Tong Failed");
        }
        else
        {
            if (mUI != null)
            {
                mUI.TriggleTongPanel(-1, m_MayTongList, 19.5f);
                ShowClock(20);
            }
        }

    }

    /// <summary>
    /// For every slot below the jing slot, a model qualifies when its hand cards plus the usable
    /// jing-slot cards exceed 3; jing-slot cards count only if CardLog.IsJing says the model is
    /// jing. For each n from 0 to that extra count it asks FillSpliteTongList for 4 - n cards of
    /// the model and appends the first n jing-slot cards. Example: 3 model cards and 1 jing card
    /// give 4; at n = 0 no split can reach 4 cards from 3, at n = 1 three-card entries get the jing
    /// card added.
    /// </summary>
    void FillTongList()
    {
        int nJingNum = m_CurCardArray[( int )g_cbCardIndex.INDEX_CARD_INDEX_JING].Count;
        for (int i = 0; i < (int)g_cbCardIndex.INDEX_CARD_INDEX_JING; ++i)
        {
            int nJing = 0;
            if (GameManager.CardLog.IsJing(i))
            {
                nJing = nJingNum;
            }

            if (m_CurCardArray[i].Count + nJing > 3)
            {
                int nSame;
                int nDiff;
                GetSpliteNum(i, out nSame, out nDiff);
                for (int n = 0; n <= nJing; ++n)
                {
                    // Records the list length before this pass, so only entries added just now
                    // receive the n jing cards and earlier entries keep their own.
                    int nIndex = m_MayTongList.Count;
                    FillSpliteTongList(i, nSame, nDiff, 4 - n, TongCardType.TONG);
                    for (int nJy = 0; nJy < n; ++nJy)
                    {
                        for( int nCuIndex = nIndex; nCuIndex < m_MayTongList.Count; nCuIndex++ )
                           m_MayTongList[nCuIndex].mCard.Add(m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING][nJy]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the existing melds in m_TongList. A TONG meld of a jing model, with any card in the
    /// jing slot, yields a DOUBLETONG of its first MAX_SAME_INDEX_JING cards plus the first
    /// jing-slot card. TONG melds then go on only if the hand still holds a card of that model. A
    /// ZHAO meld needs a matching hand card and becomes an ADDFAN candidate. Melds of any other
    /// type are skipped.
    /// </summary>
    void FillDoubleTongList()
    {
        int nLength = m_TongList.Count;
        for (int i = 0; i < nLength; ++i)
        {
            TongCard tCard = m_TongList[i];
            TongCardType tType = TongCardType.DOUBLETONG;
            if (tCard.mTongType == TongCardType.TONG)
            {
                //如果添加的四个牌里面有静，另外也要添加一张静的倍扣
                if (GameManager.CardLog.IsJing(tCard.Model))
                {
                    if (m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING].Count > 0)
                    {
                        TongCard nJingCard = new TongCard();
                        nJingCard.mTongType = TongCardType.DOUBLETONG;
                        nJingCard.Model = tCard.Model;
                        for (int j = 0; j < ( int )g_cbSameCardCount.MAX_SAME_INDEX_JING; ++j)
                        {
                            nJingCard.mCard.Add(tCard.mCard[j]);
                        }
                        nJingCard.mCard.Add(m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING][0]);
                        m_MayTongList.Add(nJingCard);
                    }
                    if (m_CurCardArray[tCard.Model].Count == 0)
                        continue;
                }
                else
                {
                    if (m_CurCardArray[tCard.Model].Count == 0)
                        continue;
                }
            }
            else if (tCard.mTongType == TongCardType.ZHAO)
            {
                if (m_CurCardArray[tCard.Model].Count == 0)
                    continue;
                tType = TongCardType.ADDFAN;
            }
            else
            {
                continue;
            }
            // One candidate normally; two when the hand's cards of the model split into two runs
            // (nDiff above 0). The first candidate takes the first hand card and the second takes
            // the last. Since the slot is sorted and split at the first change, the last card
            // comes from the second run: slot [30, 33] with differing mTotalCard values gives one
            // candidate with 30 and one with 33.
            int nAskBkNum = 1;
            if (tType == TongCardType.DOUBLETONG || tType == TongCardType.ADDFAN)
            {
                int nNum, nDiff;
                GetSpliteNum(tCard.Model, out nNum, out nDiff);
                if (nDiff > 0)
                {
                    nAskBkNum = 2;
                }
            }
            for (int j = 0; j < nAskBkNum; ++j)
            {
                TongCard nAskBk = new TongCard();
                nAskBk.mTongType = tType;
                nAskBk.Model = tCard.Model;
                // Copies the first MAX_SAME_INDEX_NORMAL meld cards, so the meld must hold at
                // least that many, and then adds one hand card to them.
                for (int n = 0; n < ( int )g_cbSameCardCount.MAX_SAME_INDEX_NORMAL; ++n)
                {
                    nAskBk.mCard.Add(tCard.mCard[n]);
                }
                if (j > 0)
                {
                    nAskBk.mCard.Add(m_CurCardArray[tCard.Model][m_CurCardArray[tCard.Model].Count - 1]);
                }
                else
                {
                    nAskBk.mCard.Add(m_CurCardArray[tCard.Model][0]);
                }
                m_MayTongList.Add(nAskBk);
            }
        }
    }

    /// <summary>
    /// Checks against the card currently out on the table, taken from GameManager.TableData.
    /// </summary>
    public void OnNotifyCheckZhao()
    {
        HandleOutCardTongList(GameManager.TableData.GetCurOutCard());
    }

    /// <summary>
    /// A card index outside 0 to MAX_COUNT - 1 skips all fills, leaving the list empty, so the
    /// reply is an immediate continue. Otherwise candidates are added in the order dui, zhao, fan,
    /// which fixes the panel's indices. The panel gets the table card index so it can show which
    /// card the choices answer.
    /// </summary>
    void HandleOutCardTongList(int nCardIndex)
    {
        m_MayTongList.Clear();
        if (nCardIndex > -1 && nCardIndex < ( int )g_cbCardCount.MAX_COUNT)
        {
            FillDuiList(nCardIndex);
            FillZHAOList(nCardIndex);
            FillFANList(nCardIndex);
        }
        if (m_MayTongList.Count == 0)
        {
            NotifyContinue();
            Debug.Log("Server Check Zhao Failed");
        }
        else
        {
            if (mUI != null)
            {
                mUI.TriggleTongPanel(nCardIndex, m_MayTongList, 19.5f);
                ShowClock(20);
            }
        }
    }

    /// <summary>
    /// Offers every way to take two hand cards of the out card's model, with at least two cards
    /// required. With runs split 2 and 2, FillSpliteTongList yields three pairs: both from the
    /// second run, one from each run, and both from the first run.
    /// </summary>
    void FillDuiList(int nCardIndex)
    {
        int nModel = nCardIndex / 5;
        if (m_CurCardArray[nModel].Count > 1)
        {
            int nNum, nDiff;
            GetSpliteNum(nModel, out nNum, out nDiff);
            FillSpliteTongList(nModel, nNum, nDiff, 2, TongCardType.DUI);
        }
    }

    /// <summary>
    /// Offers every way to take three hand cards of the model, with at least three required. A slot
    /// of three cards with equal mTotalCard values splits 3 and 0, so only the pick of all three
    /// from the first run is produced.
    /// </summary>
    void FillZHAOList(int nCardIndex)
    {
        int nModel = nCardIndex / 5;
        if (m_CurCardArray[nModel].Count > 2)
        {
            int nNum, nDiff;
            GetSpliteNum(nModel, out nNum, out nDiff);
            FillSpliteTongList(nModel, nNum, nDiff, 3, TongCardType.ZHAO);
        }
    }

    /// <summary>
    /// Looks for the first TONG meld of the out card's model. It becomes a KAIFAN candidate built
    /// from its first MAX_SAME_INDEX_NORMAL cards only when its fourth card index is below
    /// MAX_COUNT. The loop stops at that first matching meld whether or not a candidate was added,
    /// and the meld must hold at least four cards.
    /// </summary>
    void FillFANList(int nCardIndex)
    {
        int nModel = nCardIndex / 5;
        int nLength = m_TongList.Count;
        for (int i = 0; i < nLength; ++i)
        {
            TongCard tCard = m_TongList[i];
            if (tCard.mTongType == TongCardType.TONG && tCard.Model == nModel)
            {
                if (tCard.mCard[3] < (int)g_cbCardCount.MAX_COUNT)
                {
                    TongCard nFanCard = new TongCard();
                    nFanCard.mTongType = TongCardType.KAIFAN;
                    nFanCard.Model = tCard.Model;
                    for (int n = 0; n < ( int )g_cbSameCardCount.MAX_SAME_INDEX_NORMAL; ++n)
                    {
                        nFanCard.mCard.Add(tCard.mCard[n]);
                    }
                    m_MayTongList.Add(nFanCard);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Splits the sorted slot at the first place where neighbouring cards have different
    /// GameManager.CardDef.mTotalCard values. nNum1 counts cards before the split and nNum2 the
    /// rest. Fewer than two cards give (count, 0). Example: slot [20, 21, 23, 24] with 21 and 23
    /// differing gives (2, 2); all equal gives (4, 0). Only the first change is found, so any later
    /// differences stay inside nNum2.
    /// </summary>
    void GetSpliteNum(int nModel, out int nNum1, out int nNum2)
    {
        List<int> nLst = m_CurCardArray[nModel];
        int nLength = nLst.Count;
        nNum1 = nLength;
        nNum2 = 0;
        if (nLength < 2)
            return;
        for (int i = 0; i < nLength - 1; i++)
        {
            if (GameManager.CardDef.mTotalCard[nLst[i]] !=
                GameManager.CardDef.mTotalCard[nLst[i + 1]])
            {
                nNum1 = i + 1;
                nNum2 = nLength - nNum1;
                break;
            }
        }
    }

    /// <summary>
    /// Lists the ways to take TotalNum cards as i cards from the front of the first run plus
    /// TotalNum - i from the front of the second run, which starts at position nNum1. A split is
    /// skipped when the second run is too short and the loop ends once the second part would be
    /// negative. Example nNum1 = 3, nNum2 = 1, TotalNum = 4: i = 0, 1, 2 need 4, 3, 2 cards and are
    /// skipped; i = 3 takes three plus position 3. Entries are appended, never cleared.
    /// </summary>
    void FillSpliteTongList(int nModel, int nNum1, int nNum2, int TotalNum, TongCardType tType)
    {
        for (int i = 0; i <= nNum1; ++i)
        {
            int nNum = TotalNum - i;
            if (nNum > nNum2)
                continue;
            else if (nNum < 0)
                break;
            TongCard nTCard = new TongCard();
            nTCard.Model = nModel;
            nTCard.mTongType = tType;
            for (int n = 0; n < i; ++n)
            {
                nTCard.mCard.Add(m_CurCardArray[nModel][n]);
            }
            for (int n = nNum1; n < nNum1 + nNum; ++n)
            {
                nTCard.mCard.Add(m_CurCardArray[nModel][n]);
            }
            m_MayTongList.Add(nTCard);
        }
    }

    /// <summary>
    /// With checkType 0 the table's out card is added to the hand for the check only and removed
    /// again at the end, so the hand returns to its prior contents on both outcomes. Any other
    /// checkType checks the hand as it is. CheckHu receives the hand and the melds.
    /// </summary>
    public void OnNotifyCheckHu(uint checkType)
    {
        if( checkType == 0 )
        {
            int nCardIndex = GameManager.TableData.GetCurOutCard();
            m_CurCardArray[nCardIndex / 5].Add(nCardIndex);
            m_CurCardArray[nCardIndex / 5].Sort();
        }

        bool bHu = GameManager.CardLog.CheckHu(m_CurCardArray, m_TongList);

        // A hu shows the panel for 19 seconds with a 20 second clock. A failed check, or a hu with
        // no UI bound, sends a continue request immediately.
        if (bHu == true && mUI != null)
        {
            mUI.TriggleHuPanel(GameManager.CardLog.GetHuCard(), m_TongList, 19.0f);
            ShowClock(20);
        }
        else
        {
            NotifyContinue();
            Debug.Log("Server Check Hu Failed");
        }

        if( checkType == 0 )
        {
            int nCardIndex = GameManager.TableData.GetCurOutCard();
            // List.Remove drops the first equal value, which is the card added above, since the
            // out card is not also in the hand.
            m_CurCardArray[nCardIndex / 5].Remove(nCardIndex);
            m_CurCardArray[nCardIndex / 5].Sort();
        }
    }

    /// <summary>
    /// A single drawn card: the UI gets it first, then it is added to slot card / 5 and that slot
    /// is re-sorted. mAutoOutCardIndex keeps the most recently drawn index.
    /// </summary>
    public override void OnSendCard(int cardIndex)
    {
        mAutoOutCardIndex = cardIndex;
        if ( mUI != null )
        {
            mUI.AddCard(cardIndex);
        }
        int nCardModel = cardIndex / 5;
        m_CurCardArray[nCardModel].Add(cardIndex);
        m_CurCardArray[nCardModel].Sort();
    }

    /// <summary>
    /// Enables the out-card button before the base handling runs.
    /// </summary>
    public override void OnNotifyOutCard()
    {
        if (mUI != null)
        {
            mUI.ShowOutCardButton(true);
        }
        base.OnNotifyOutCard();
    }

    /// <summary>
    /// Removes each meld card from slot card / 5. Jing cards added to a tong came from the jing
    /// slot, and every placement in this class uses card / 5, so they come out of the same slot
    /// they were drawn from. List.Remove returns false and changes nothing for a card not held. The
    /// UI and the base class are updated after the hand.
    /// </summary>
    public override void OnTong(TongCard tCard)
    {
        for ( int i = 0; i < tCard.mCard.Count; ++i )
        {
            m_CurCardArray[tCard.mCard[i] / 5].Remove( tCard.mCard[ i ]);
        }
        if( mUI != null )
        {
            mUI.RemoveCards( tCard.mCard );
        }

       
        base.OnTong( tCard );
    }

    /// <summary>
    /// Removes the played card from its slot, then removes it from the panel and hides the out
    /// button before the base handling runs.
    /// </summary>
    public override void OnOutCard(int cardIndex)
    {
        m_CurCardArray[cardIndex / 5].Remove(cardIndex);

        if (mUI != null)
        {
            mUI.RemoveCard( cardIndex );
            mUI.ShowOutCardButton(false);
        }
        
        base.OnOutCard(cardIndex);
    }

    /// <summary>
    /// Round ended with a hu. Finds this player's entry in the results; the reward counts only when
    /// this player is the winner. It records money, reward, mBaseMoney and this player's own hu
    /// type, shows the result panel, hides hosting and ends the round locally.
    /// </summary>
    public void OnPlayerHu(QingHu qhu)
    {
        for (int i = 0; i < qhu.mPlayerData.Count; ++i)
        {
            if (qhu.mPlayerData[i].mPlayerID == PlayerID)
            {
                int nReward = 0;
                if (PlayerID == qhu.WinPlayerID)
                {
                    nReward = qhu.Reward;
                }

                GameManager.msPlayerData.AddBattleInfo(qhu.mPlayerData[i].mMoney, nReward,
                    mBaseMoney, qhu.mPlayerData[i].mHuType);
                break;
            }
        }

        if (mUI != null)
        {
            mUI.TriggleQingHuPanel(qhu);
            mUI.HideHosting();
        }
        mIsInGame = false;

        // Only RECEIVE and ZIMO play a sound: SAI_HUR for RECEIVE, SAI_HUZ for ZIMO, chosen by the
        // winner's sex rather than this player's. Other hu types play nothing.
        HuType ht = qhu.GetHuType();
        if (ht == HuType.RECEIVE || ht == HuType.ZIMO)
        {
            int soundIndex = (int)SoundMgr.TableAudioIndex.SAI_HUR;
            if (ht == HuType.ZIMO)
            {
                soundIndex = (int)SoundMgr.TableAudioIndex.SAI_HUZ;
            }
            // If the winner is not found in PlayerMgr the sound is skipped; the data clear below
            // still runs.
            Player player = GameManager.PlayerMgr[qhu.WinPlayerID];
            if (player != null)
            {
                SoundMgr.msInstance.PlayTableSound(player.Sex == (uint)SEX.SEX_MALE, soundIndex);
            }
        }
        // Clears game data for all players, which includes this one, so the hand is emptied after
        // the results have been recorded.
        GameManager.PlayerMgr.ClearGameData();
    }

    /// <summary>
    /// Round ended with no winner. Plays the flow-limit sound by this player's own sex, clears all
    /// players' game data, then records this player's money with a reward of 0 and type HUANG. The
    /// records come from the playerData argument, so clearing first does not affect them.
    /// </summary>
    public void OnCardHuang(List<PlayerHuData> playerData)
    {
        if (mUI != null)
        {
            mUI.HideHosting();
            mUI.TriggleHuangPanel(playerData);
        }
        mIsInGame = false;

        SoundMgr.msInstance.PlayTableSound(Sex == (uint)SEX.SEX_MALE, (int)SoundMgr.TableAudioIndex.SAI_FLOW_LIMIT);
        GameManager.PlayerMgr.ClearGameData();
        for (int i = 0; i < playerData.Count; ++i)
        {
            if (playerData[i].mPlayerID == PlayerID)
            {
                GameManager.msPlayerData.AddBattleInfo(playerData[i].mMoney, 0,
                    mBaseMoney, HuType.HUANG);
                break;
            }
        }
    }

    /// <summary>
    /// Reset is the same as clearing this round's data.
    /// </summary>
    public override void Reset()
    {
        ClearGameData();
    }

    /// <summary>
    /// Base data is cleared first, then every slot list is emptied but kept allocated, so later
    /// slot access still works. The panel is reset last.
    /// </summary>
    public override void ClearGameData()
    {
        base.ClearGameData();
        for (int i = 0; i < (int)g_cbCardIndex.MAX_INDEX; ++i)
        {
            m_CurCardArray[i].Clear();
        }
        if (mUI != null)
        {
            mUI.Reset();
        }
    }


    /// <summary>
    /// Runs the base chat handling first, then sends the fixed chat type and index to the game
    /// server.
    /// </summary>
    public override void Chat(uint type, uint index)
    {
        base.Chat(type, index);

        MSG_CLIENT2GAME_SEND_FIXEDCHAT msg;
        msg.mId = ( uint )MSGID.MSG_CLIENT2GAME_SEND_FIXEDCHAT;

        msg.mAccId = Net.msInstance.GetAccID();
        msg.mType = type;
        msg.mIndex = index;

        int size = 0;
        byte[] pData = StructConvert.StructToBytes(msg, out size);
        Net.msInstance.SendMessage(pData, size);
    }

    /// <summary>
    /// Runs the base text chat handling, then sends the text; this message serialises itself, so
    /// its byte length is the array length.
    /// </summary>
    public override void TextChat(string text)
    {
        base.TextChat(text);

        MSG_CLIENT2GAME_SEND_TEXTCHAT msg;

        msg.mId = ( uint )MSGID.MSG_CLIENT2GAME_SEND_TEXTCHAT;

        msg.mAccId = Net.msInstance.GetAccID();
        msg.mText = text;

        byte[] pData = msg.ToBytes();
        Net.msInstance.SendMessage(pData, pData.Length);
    }

    /// <summary>
    /// Sends two messages: TextChat's table chat first, then a center chat with the same text.
    /// </summary>
    public void GlobleChat(string text)
    {
        TextChat(text);
        MSG_CLIENT2CENTER_CHAT msg;

        msg.mId = (uint)MSGID.MSG_CLIENT2CENTER_CHAT;

        msg.mAccId = Net.msInstance.GetAccID();
        msg.mContent = text;

        byte[] pData = msg.ToBytes();
        Net.msInstance.SendMessage(pData, pData.Length);
    }

    public void SetExtraData(uint data)
    {
        if (mUI != null)
        {
        }
    }

    /// <summary>
    /// Swap step driven by the result code. 0 clears the hand-side list and shows the panel in mode
    /// 0; 1 builds hand-side choices; 2 and any unknown code show the error dialog and change
    /// nothing; 3 builds meld-side choices from mSwapDownTong; 4 applies the swap. The expected
    /// sequence is result 1, SeletSwapTong flag 1, result 3, SeletSwapTong flag 2, result 4.
    /// </summary>
    public void OnNotifyCheckSwapTong(uint result)
    {
        switch (result)
        {
            case 0:        //没有换的
                m_SwapTongList.Clear();
                if (mUI != null)
                {
                    mUI.TriggleSwapTongPanel(m_SwapTongList, 0);
                }
              break;

            case 1:        //有牌可以换
                m_SwapTongList.Clear();
                FillSwapTongList();
                FillSwapDoubleTongList();
                if (mUI != null)
                {
                    mUI.TriggleSwapTongPanel(m_SwapTongList, 1);
                }
                break;

            case 2:        //数据异常
                GameManager.sGameFunctionMgr.Show("数据异常", MessageBox.DialogType.OK, null, null);
                break;
            case 3:        //桌面的牌
                m_SwapUpTongList.Clear();
                // Single-card hand choices come from FillSwapDoubleTongList, while multi-card ones
                // are whole tongs from FillSwapTongList, and each needs its own meld-side builder.
                if (mSwapDownTong.mCard.Count == 1)
                {

                    FillSwapUpTongListOne();
                }
                else
                {
                    FillSwapUpTongList();
                }
                if (mUI != null)
                {
                    mUI.TriggleSwapTongPanel(m_SwapUpTongList, 2);
                }
                break;

            case 4: //结果
                //无论tong还是倍扣，换牌完一定会在桌面形成一个倍扣
                //桌面牌是倍扣的情况
                if (mSwapDownTong.mTongType == TongCardType.TONG)
                {
                    // Hand tong and a double meld: every meld holding the chosen meld card drops
                    // it and returns to TONG. For any other meld type the chosen meld is removed
                    // outright. The hand tong is then appended as a new meld.
                    if (mSwapUpTong.mTongType == TongCardType.DOUBLETONG)
                    {
                        for (int j = 0; j < m_TongList.Count; ++j)
                        {
                            if (m_TongList[j].mCard.Contains(mSwapUpTong.mCard[0]))
                            {
                                m_TongList[j].mCard.Remove(mSwapUpTong.mCard[0]);
                                m_TongList[j].mTongType = TongCardType.TONG;
                            }
                        }
                    }
                    else
                    {
                        m_TongList.Remove(mSwapUpTong);
                    }

                    m_TongList.Add(mSwapDownTong);
                }
                else 
                {

                    // Hand-side choice is not a TONG. When both sides share a model, the chosen
                    // meld card is replaced with the hand card in melds that hold it. When models
                    // differ, each meld is checked for both cases in one pass: a meld holding the
                    // meld card loses it and returns to TONG, and a meld of the hand card's model
                    // gains the hand card and becomes DOUBLETONG.
                    if (mSwapUpTong.mTongType == TongCardType.DOUBLETONG)
                    {
                        for (int k = 0; k < m_TongList.Count; ++k)
                        {
                            if (mSwapDownTong.Model == mSwapUpTong.Model)
                            {
                                if (m_TongList[k].mCard.Contains(mSwapUpTong.mCard[0]))
                                {
                                    m_TongList[k].mCard.Remove(mSwapUpTong.mCard[0]);
                                    m_TongList[k].mCard.Add(mSwapDownTong.mCard[0]);
                                }

                            }
                            else
                            {
                                if (m_TongList[k].mCard.Contains(mSwapUpTong.mCard[0]))
                                {
                                    m_TongList[k].mCard.Remove(mSwapUpTong.mCard[0]);
                                    m_TongList[k].mTongType = TongCardType.TONG;
                                }
                                if (m_TongList[k].Model == mSwapDownTong.Model)
                                {
                                    m_TongList[k].mCard.Add(mSwapDownTong.mCard[0]);
                                    m_TongList[k].mTongType = TongCardType.DOUBLETONG;
                                }

                            }
                        }
                    }
                    else
                    {
                        // The meld of the hand card's model gains it and becomes DOUBLETONG; the
                        // chosen meld itself is then removed.
                        for (int k = 0; k < m_TongList.Count; ++k)
                        {
                            if (m_TongList[k].Model == mSwapDownTong.Model)
                            {
                                m_TongList[k].mCard.Add(mSwapDownTong.mCard[0]);
                                m_TongList[k].mTongType = TongCardType.DOUBLETONG;
                            }

                        }
                        m_TongList.Remove(mSwapUpTong);
                    }
                    
                }

                // After the melds, the hand gains every card of the meld choice and loses every
                // card of the hand choice, each through slot card / 5.
                for (int m = 0; m < mSwapUpTong.mCard.Count; ++m)
                {
                    m_CurCardArray[(mSwapUpTong.mCard[m]) / 5].Add(mSwapUpTong.mCard[m]);
                }

                for (int m = 0; m < mSwapDownTong.mCard.Count; ++m)
                {
                    m_CurCardArray[(mSwapDownTong.mCard[m]) / 5].Remove(mSwapDownTong.mCard[m]);
                }
                UpdateTongList();
            
                // Add appends at the end of a slot, so the slots are re-sorted before the panel is
                // rebuilt from them.
                for (int i = 0; i < (int)g_cbCardIndex.MAX_INDEX; ++i)
                {
                    if (m_CurCardArray[i].Count > 1)
                    {
                        m_CurCardArray[i].Sort();
                    }
                }

                if (mUI != null)
                {
                    mUI.ClearGroup();
                    mUI.ResetCardGroup(m_CurCardArray);
                }
                break;
            default:
                GameManager.sGameFunctionMgr.Show("数据异常", MessageBox.DialogType.OK, null, null);
                break;
         }
    }

    /// <summary>
    /// Builds hand-side swap tongs with the same rule as FillTongList: a model with more than three
    /// cards, counting jing-slot extras for jing models, yields four-card picks with n extras
    /// appended. Results go to m_SwapTongList instead of the tong prompt list.
    /// </summary>
    void FillSwapTongList()
    {
        int nJingNum = m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING].Count;
        for (int i = 0; i < (int)g_cbCardIndex.INDEX_CARD_INDEX_JING; ++i)
        {
            int nJing = 0;
            if (GameManager.CardLog.IsJing(i))
            {
                nJing = nJingNum;
            }

            if (m_CurCardArray[i].Count + nJing > 3)
            {
                int nSame;
                int nDiff;
                GetSpliteNum(i, out nSame, out nDiff);

                for (int n = 0; n <= nJing; ++n)
                {
                    // Length before the pass, so extras are added only to the entries this pass
                    // created.
                    int nIndex = m_SwapTongList.Count;
                    FillSpliteSwapTongList(i, nSame, nDiff, 4 - n, TongCardType.TONG);
                    for (int nJy = 0; nJy < n; ++nJy)
                    {
                        for (int nCuIndex = nIndex; nCuIndex < m_SwapTongList.Count; nCuIndex++)
                            m_SwapTongList[nCuIndex].mCard.Add(m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING][nJy]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same split enumeration as FillSpliteTongList, appending to m_SwapTongList.
    /// </summary>
    void FillSpliteSwapTongList(int nModel, int nNum1, int nNum2, int TotalNum, TongCardType tType)
    {
        for (int i = 0; i <= nNum1; ++i)
        {
            int nNum = TotalNum - i;
            if (nNum > nNum2)
                continue;
            else if (nNum < 0)
                break;
            TongCard nTCard = new TongCard();
            nTCard.Model = nModel;
            nTCard.mTongType = tType;
            for (int n = 0; n < i; ++n)
            {
                nTCard.mCard.Add(m_CurCardArray[nModel][n]);
            }
            for (int n = nNum1; n < nNum1 + nNum; ++n)
            {
                nTCard.mCard.Add(m_CurCardArray[nModel][n]);
            }
            m_SwapTongList.Add(nTCard);
        }
    }
    /// <summary>
    /// Single-card hand-side choices for melds of type TONG or DOUBLETONG, each built as a one-card
    /// DOUBLETONG. For a flower model that is jing, the first jing-slot card is offered once over
    /// all melds, then the first FLOWERJING and first JING card of that model in the hand. A flower
    /// model that is not jing offers the first BLACKFLOWER and first BLACK hand card. A model
    /// without flower offers its first hand card.
    /// </summary>
    void FillSwapDoubleTongList()
    {
        int nLength = m_TongList.Count;
        bool bIsFlowerJing = false;
        for (int i = 0; i < nLength; ++i)
        {
            TongCard tCard = m_TongList[i];
            TongCardType tType = TongCardType.DOUBLETONG;

            if (tCard.mTongType == TongCardType.TONG || tCard.mTongType == TongCardType.DOUBLETONG)
            {
                //如果添加的四个牌里面有花静，另外也要添加一张静的倍扣
                if ( GameManager.CardLog.IsHaveFlower( tCard.Model ) )
                {
                    
                        if (GameManager.CardLog.IsJing(tCard.Model))
                        {
                             if (m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING].Count > 0 && bIsFlowerJing== false)
                             {
                                 TongCard nJingCard = new TongCard();
                                 nJingCard.mTongType = TongCardType.DOUBLETONG;
                                 nJingCard.Model = tCard.Model;

                                 nJingCard.mCard.Add(m_CurCardArray[(int)g_cbCardIndex.INDEX_CARD_INDEX_JING][0]);

                                 m_SwapTongList.Add(nJingCard);
                                 // bIsFlowerJing is set once for the whole method, so later jing
                                 // melds do not add the jing-slot card again.
                                 bIsFlowerJing = true;
                             }
                        
                            if (m_CurCardArray[tCard.Model].Count != 0)
                            {
                                // Flag 0 marks that the flower pick was taken and flag 1 the plain
                                // pick, so each kind is offered at most once per meld. The
                                // continue after the flower pick stops that card from also being
                                // tested as the plain kind.
                                bool[] bTongFlag = new bool[2];
                                for ( int t = 0; t < 2; ++t)
                                {
                                    bTongFlag[t] = false;
                                }
                                for (int j = 0; j < m_CurCardArray[tCard.Model].Count; ++j)
                                {
                                    int nIndex = m_CurCardArray[tCard.Model][j];
                                    if (bTongFlag[0] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                        {
                                            bTongFlag[0]= true;
                                            TongCard nFullCard = new TongCard();
                                            nFullCard.mTongType = TongCardType.DOUBLETONG;
                                            nFullCard.Model = tCard.Model;

                                            nFullCard.mCard.Add(m_CurCardArray[tCard.Model][j]);
                                            m_SwapTongList.Add(nFullCard);
                                            continue;
                                        }

                                    }
                                    if (bTongFlag[1] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                        {
                                            bTongFlag[1] = true;
                                            TongCard nHalfCard = new TongCard();
                                            nHalfCard.mTongType = TongCardType.DOUBLETONG;
                                            nHalfCard.Model = tCard.Model;

                                            nHalfCard.mCard.Add(m_CurCardArray[tCard.Model][j]);
                                            m_SwapTongList.Add(nHalfCard);
                                        }

                                    }
                                }
                           

                            }
                        }
                        else if (m_CurCardArray[tCard.Model].Count != 0)
                        {
                            bool[] bTongFlag = new bool[2];
                            for ( int t = 0; t < 2; ++t)
                            {
                                bTongFlag[t] = false;
                            }
                            for (int j = 0; j < m_CurCardArray[tCard.Model].Count; ++j)
                            {
                                int nIndex = m_CurCardArray[tCard.Model][j];
                                if (bTongFlag[0] == false)
                                {
                                    if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACKFLOWER)
                                    {
                                        bTongFlag[0] = true;
                                        TongCard nFullCard = new TongCard();
                                        nFullCard.mTongType = TongCardType.DOUBLETONG;
                                       
                                        nFullCard.Model = tCard.Model;

                                        nFullCard.mCard.Add(m_CurCardArray[tCard.Model][j]);
                                        m_SwapTongList.Add(nFullCard);
                                        continue;
                                    }

                                }
                                if (bTongFlag[1] == false)
                                {
                                    if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACK)
                                    {

                                        bTongFlag[1] = true;
                                        TongCard nHalfCard = new TongCard();
                                        nHalfCard.mTongType = TongCardType.DOUBLETONG;
                                        nHalfCard.Model = tCard.Model;

                                        nHalfCard.mCard.Add(m_CurCardArray[tCard.Model][j]);
                                        m_SwapTongList.Add(nHalfCard);
                                    }

                                }
                            }
                        }
                }
                else
                {
                    if (m_CurCardArray[tCard.Model].Count != 0)
                    {
                        TongCard nBlackCard = new TongCard();
                        nBlackCard.mTongType = TongCardType.DOUBLETONG;
                        nBlackCard.Model = tCard.Model;

                        nBlackCard.mCard.Add(m_CurCardArray[tCard.Model][0]);
                        m_SwapTongList.Add(nBlackCard);
                    }

                }
            }
        }
    }
    /// <summary>
    /// Meld-side choices when the hand-side choice is one card. The outer branch checks whether
    /// that card index is at or above INDEX_CARD_INDEX_BlACK_JOKER, and inner branches check
    /// whether any TONG meld has a jing model. Jing melds are broken into at most three single
    /// cards: first joker-index card, first non-joker FLOWERJING, first JING. Other melds are
    /// offered whole or as flower and plain single cards.
    /// </summary>
    public void FillSwapUpTongListOne()
    {
        if (mSwapDownTong.mCard[0] >= (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER)
        {
            // The scan has no break, but any jing TONG makes the flag true, so its result is the
            // same.
            bool bIsHaveJingTong = false;
            for (int i = 0; i < m_TongList.Count; ++i)
            {
                if (m_TongList[i].mTongType == TongCardType.TONG && GameManager.CardLog.IsJing(m_TongList[i].Model))
                {
                    bIsHaveJingTong = true;
                }
            }

            if (bIsHaveJingTong)
            {
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard tCard = m_TongList[i];
                    if (tCard.mTongType == TongCardType.TONG)
                    {
                        if (GameManager.CardLog.IsJing(tCard.Model))
                        {

                            // Flag 2 marks the joker-index pick (BlACK or COLOR joker index), flag
                            // 0 the FLOWERJING pick and flag 1 the JING pick. Each pick continues
                            // to the next card so that one card is never offered twice.
                            bool[] bTongFlag = new bool[3];
                            for ( int t = 0; t < 3; ++t)
                            {
                                bTongFlag[t] = false;
                            }

                            for (int j = 0; j < tCard.mCard.Count; ++j)
                            {
                                int nIndex = tCard.mCard[j];
                                //静牌
                                if (bTongFlag[2] == false)
                                {
                                    if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                    {
                                        bTongFlag[2] = true;
                                        TongCard tBlackOrcolorCard = new TongCard();
                                        tBlackOrcolorCard.Model = tCard.Model;
                                        tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                        tBlackOrcolorCard.mCard.Clear();
                                        tBlackOrcolorCard.mCard.Add(nIndex);
                                        m_SwapUpTongList.Add(tBlackOrcolorCard);
                                        continue;
                                    }
                                }
                                //花静牌
                                if (bTongFlag[0] == false )
                                {
                                    if (  nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                        && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                        {
                                            bTongFlag[0] = true;
                                            TongCard tFlowerJingCard = new TongCard();
                                            tFlowerJingCard.Model = tCard.Model;
                                            tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                            tFlowerJingCard.mCard.Clear();
                                            tFlowerJingCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tFlowerJingCard);
                                            continue;
                                        }
                                    }
                                }
                                //等于半静牌
                                if (bTongFlag[1] == false)
                                {
                                    if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                    {
                                        bTongFlag[1] = true;
                                        TongCard tJingCard = new TongCard();
                                        tJingCard.Model = tCard.Model;
                                        tJingCard.mTongType = TongCardType.DOUBLETONG;
                                        tJingCard.mCard.Clear();
                                        tJingCard.mCard.Add(nIndex);
                                        m_SwapUpTongList.Add(tJingCard);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A TONG meld that is not jing is offered whole, as the meld object
                            // itself.
                            m_SwapUpTongList.Add(tCard);
                        }

                    }
                    // DOUBLETONG melds: a flower jing model gives the three-way pick; a flower
                    // model that is not jing gives the first BLACKFLOWER and first BLACK card; a
                    // model without flower gives its first card.
                    if (tCard.mTongType == TongCardType.DOUBLETONG)
                    {
                        if (GameManager.CardLog.IsHaveFlower(tCard.Model))
                        {
                            if (GameManager.CardLog.IsJing(tCard.Model))
                            {
                                bool[] bTongFlag = new bool[3];
                                for ( int t = 0; t < 3; ++t)
                                {
                                    bTongFlag[t] = false;
                                }
                                for (int j = 0; j < tCard.mCard.Count; ++j)
                                {
                                    int nIndex = tCard.mCard[j];
                                    if (bTongFlag[2] == false)
                                    {

                                        //静牌
                                        if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                        {
                                            bTongFlag[2] = true;
                                            TongCard tBlackOrcolorCard = new TongCard();
                                            tBlackOrcolorCard.Model = tCard.Model;
                                            tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                            tBlackOrcolorCard.mCard.Clear();
                                            tBlackOrcolorCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tBlackOrcolorCard);
                                            continue;
                                        }
                                    }
                                    if (bTongFlag[0] == false )
                                    {
                                        //花静牌
                                        if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                            && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                            {
                                                bTongFlag[0] = true;
                                                TongCard tFlowerJingCard = new TongCard();
                                                tFlowerJingCard.Model = tCard.Model;
                                                tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                                tFlowerJingCard.mCard.Clear();
                                                tFlowerJingCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tFlowerJingCard);
                                                continue;
                                            }
                                        }
                                    }
                                    //等于半静牌
                                    if (bTongFlag[1] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                        {
                                            bTongFlag[1] = true;
                                            TongCard tJingCard = new TongCard();
                                            tJingCard.Model = tCard.Model;
                                            tJingCard.mTongType = TongCardType.DOUBLETONG;
                                            tJingCard.mCard.Clear();
                                            tJingCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tJingCard);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bool[] bTongFlag = new bool[2];
                                for ( int t = 0; t < 2; ++t)
                                {
                                    bTongFlag[t] = false;
                                }
                                for (int j = 0; j < tCard.mCard.Count; ++j)
                                {
                                    int nIndex = tCard.mCard[j];
                                    if (bTongFlag[0] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACKFLOWER)
                                        {
                                            bTongFlag[0] = true;
                                            TongCard tblackFlowerCard = new TongCard();
                                            tblackFlowerCard.Model = tCard.Model;
                                            tblackFlowerCard.mTongType = TongCardType.DOUBLETONG;
                                            tblackFlowerCard.mCard.Clear();
                                            tblackFlowerCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tblackFlowerCard);
                                            continue;
                                        }

                                    }
                                    if (bTongFlag[1] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACK)
                                        {
                                            bTongFlag[1] = true;
                                            TongCard tBlackCard = new TongCard();
                                            tBlackCard.Model = tCard.Model;
                                            tBlackCard.mTongType = TongCardType.DOUBLETONG;
                                            tBlackCard.mCard.Clear();
                                            tBlackCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tBlackCard);
                                        }


                                    }
                                }
                            }
                        }
                        else
                        {
                            int nIndex = tCard.mCard[0];

                            TongCard tBlackCard = new TongCard();
                            tBlackCard.Model = tCard.Model;
                            tBlackCard.mTongType = TongCardType.DOUBLETONG;
                            tBlackCard.mCard.Clear();
                            tBlackCard.mCard.Add(nIndex);
                            m_SwapUpTongList.Add(tBlackCard);
                        }
                    }
                }
            }
            else
            {
                // No jing TONG exists, so only DOUBLETONG melds of jing models are offered, split
                // with the same three-way pick.
                for ( int i = 0; i < m_TongList.Count; ++i )
                {
                    TongCard tCard = m_TongList[i];
                    if (tCard.mTongType == TongCardType.DOUBLETONG && GameManager.CardLog.IsJing(tCard.Model))
                    {

                        bool[] bTongFlag = new bool[3];
                        for ( int t = 0; t < 3; ++t)
                        {
                            bTongFlag[t] = false;
                        }

                        for ( int j = 0; j < tCard.mCard.Count; ++j)
                        {
                            int nIndex = tCard.mCard[j];
                            //静牌
                            if( bTongFlag[2] == false )
                            {
                                if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                {
                                    bTongFlag[2] = true;
                                    TongCard tBlackOrcolorCard = new TongCard();
                                    tBlackOrcolorCard.Model = tCard.Model;
                                    tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                    tBlackOrcolorCard.mCard.Clear();
                                    tBlackOrcolorCard.mCard.Add(nIndex);
                                    m_SwapUpTongList.Add(tBlackOrcolorCard);
                                    continue;
                                }
                            }
                            //花静牌
                            if (bTongFlag[0] == false)
                            {
                                if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                     && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                {
                                    if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                    {
                                        bTongFlag[0] = true;
                                        TongCard tFlowerJingCard = new TongCard();
                                        tFlowerJingCard.Model = tCard.Model;
                                        tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                        tFlowerJingCard.mCard.Clear();
                                        tFlowerJingCard.mCard.Add(nIndex);
                                        m_SwapUpTongList.Add(tFlowerJingCard);
                                        continue;
                                    }
                                }
                            }
                            //等于半静牌
                            if( bTongFlag[1] == false )
                            {
                                if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                {
                                    bTongFlag[1] = true;
                                    TongCard tJingCard = new TongCard();
                                    tJingCard.Model = tCard.Model;
                                    tJingCard.mTongType = TongCardType.DOUBLETONG;
                                    tJingCard.mCard.Clear();
                                    tJingCard.mCard.Add(nIndex);
                                    m_SwapUpTongList.Add(tJingCard);
                                }
                            }
                        }
                    }
                }
            }    
        }
        else
        {

            // The hand card is below the joker indices and its model is jing.
            if (GameManager.CardLog.IsJing(mSwapDownTong.Model))
            {
                bool bIsHaveJingTong = false;
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    if (m_TongList[i].mTongType == TongCardType.TONG && GameManager.CardLog.IsJing(m_TongList[i].Model))
                    {
                        bIsHaveJingTong = true;
                    }
                }

                if (bIsHaveJingTong)
                {
                    for (int i = 0; i < m_TongList.Count; ++i)
                    {
                        TongCard tCard = m_TongList[i];
                        if (tCard.mTongType == TongCardType.TONG)
                        {
                            // Only a jing TONG of the hand card's own model is split into single
                            // cards; every other TONG, including a jing TONG of another model, is
                            // offered whole.
                            if (GameManager.CardLog.IsJing(tCard.Model) && mSwapDownTong.Model == tCard.Model)
                            {
                                bool[] bTongFlag = new bool[3];
                                for ( int t = 0; t < 3; ++t)
                                {
                                    bTongFlag[t] = false;
                                }

                                for (int j = 0; j < tCard.mCard.Count; ++j)
                                {
                                    int nIndex = tCard.mCard[j];
                                    //静牌
                                    if( bTongFlag[2] == false )
                                    {
                                        if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                        {
                                            bTongFlag[2] = true;
                                            TongCard tBlackOrcolorCard = new TongCard();
                                            tBlackOrcolorCard.Model = tCard.Model;
                                            tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                            tBlackOrcolorCard.mCard.Clear();
                                            tBlackOrcolorCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tBlackOrcolorCard);
                                            continue;
                                        }
                                    }

                                    //花静牌
                                    if( bTongFlag[0] == false )
                                    {
                                        if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                          && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                            {
                                                bTongFlag[0] = true;
                                                TongCard tFlowerJingCard = new TongCard();
                                                tFlowerJingCard.Model = tCard.Model;
                                                tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                                tFlowerJingCard.mCard.Clear();
                                                tFlowerJingCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tFlowerJingCard);
                                                continue;
                                            }
                                        }
                                    }

                                    //等于半静牌
                                    if( bTongFlag[1] == false )
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                        {
                                            bTongFlag[1] = true;
                                            TongCard tJingCard = new TongCard();
                                            tJingCard.Model = tCard.Model;
                                            tJingCard.mTongType = TongCardType.DOUBLETONG;
                                            tJingCard.mCard.Clear();
                                            tJingCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tJingCard);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                m_SwapUpTongList.Add(tCard);
                            }

                        }
                        // DOUBLETONG melds follow the same flower and jing rules as in the joker
                        // branch, whatever their model.
                        if (tCard.mTongType == TongCardType.DOUBLETONG)
                        {
                            if (GameManager.CardLog.IsHaveFlower(tCard.Model))
                            {
                                if (GameManager.CardLog.IsJing(tCard.Model))
                                {
                                    bool[] bTongFlag = new bool[3];
                                    for ( int t = 0; t < 3; ++t)
                                    {
                                        bTongFlag[t] = false;
                                    }
                                    for (int j = 0; j < tCard.mCard.Count; ++j)
                                    {
                                        int nIndex = tCard.mCard[j];
                                        if (bTongFlag[2] == false)
                                        {
                                            //静牌
                                            if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                            {
                                                bTongFlag[2] = true;
                                                TongCard tBlackOrcolorCard = new TongCard();
                                                tBlackOrcolorCard.Model = tCard.Model;
                                                tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                                tBlackOrcolorCard.mCard.Clear();
                                                tBlackOrcolorCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tBlackOrcolorCard);
                                                continue;
                                            }
                                        }
                                        if (bTongFlag[0] == false )
                                        {
                                            //花静牌
                                            if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                                && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                            {
                                                if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                                {
                                                    bTongFlag[0] = true;
                                                    TongCard tFlowerJingCard = new TongCard();
                                                    tFlowerJingCard.Model = tCard.Model;
                                                    tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                                    tFlowerJingCard.mCard.Clear();
                                                    tFlowerJingCard.mCard.Add(nIndex);
                                                    m_SwapUpTongList.Add(tFlowerJingCard);
                                                    continue;
                                                }
                                            }
                                        }
                                        //等于半静牌
                                        if (bTongFlag[1] == false)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                            {
                                                bTongFlag[1] = true;
                                                TongCard tJingCard = new TongCard();
                                                tJingCard.Model = tCard.Model;
                                                tJingCard.mTongType = TongCardType.DOUBLETONG;
                                                tJingCard.mCard.Clear();
                                                tJingCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tJingCard);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    bool[] bTongFlag = new bool[2];
                                    for ( int t = 0; t < 2; ++t)
                                    {
                                        bTongFlag[t] = false;
                                    }
                                    for (int j = 0; j < tCard.mCard.Count; ++j)
                                    {
                                        int nIndex = tCard.mCard[j];
                                        if (bTongFlag[0] == false)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACKFLOWER)
                                            {
                                                bTongFlag[0] = true;
                                                TongCard tblackFlowerCard = new TongCard();
                                                tblackFlowerCard.Model = tCard.Model;
                                                tblackFlowerCard.mTongType = TongCardType.DOUBLETONG;
                                                tblackFlowerCard.mCard.Clear();
                                                tblackFlowerCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tblackFlowerCard);
                                                continue;
                                            }

                                        }
                                        if (bTongFlag[1] == false)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACK)
                                            {
                                                bTongFlag[1] = true;
                                                TongCard tBlackCard = new TongCard();
                                                tBlackCard.Model = tCard.Model;
                                                tBlackCard.mTongType = TongCardType.DOUBLETONG;
                                                tBlackCard.mCard.Clear();
                                                tBlackCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tBlackCard);
                                            }


                                        }
                                    }
                                }
                            }
                            else
                            {
                                int nIndex = tCard.mCard[0];

                                TongCard tBlackCard = new TongCard();
                                tBlackCard.Model = tCard.Model;
                                tBlackCard.mTongType = TongCardType.DOUBLETONG;
                                tBlackCard.mCard.Clear();
                                tBlackCard.mCard.Add(nIndex);
                                m_SwapUpTongList.Add(tBlackCard);
                            }
                        }
                    }
                }
                else
                {
                    // Without a jing TONG, only a jing DOUBLETONG of the hand card's model is
                    // offered, split three ways; all other melds are skipped.
                    for ( int i = 0; i < m_TongList.Count; ++i )
                    {
                        TongCard tCard = m_TongList[i];
                        if (tCard.mTongType == TongCardType.DOUBLETONG && GameManager.CardLog.IsJing(tCard.Model))
                        {
                            if (mSwapDownTong.Model != tCard.Model)
                                continue;
                            bool[] bTongFlag = new bool[3];
                            for ( int t = 0; t < 3; ++t)
                            {
                                bTongFlag[t] = false;
                            }

                            for (int j = 0; j < tCard.mCard.Count; ++j)
                            {
                                int nIndex = tCard.mCard[j];
                                //静牌
                                if (bTongFlag[2] == false)
                                {
                                    if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                    {
                                        bTongFlag[2] = true;
                                        TongCard tBlackOrcolorCard = new TongCard();
                                        tBlackOrcolorCard.Model = tCard.Model;
                                        tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                        tBlackOrcolorCard.mCard.Clear();
                                        tBlackOrcolorCard.mCard.Add(nIndex);
                                        m_SwapUpTongList.Add(tBlackOrcolorCard);
                                        continue;
                                    }
                                }
                                //花静牌
                                if (bTongFlag[0] == false)
                                {
                                    if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                     && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                        {
                                            bTongFlag[0] = true;
                                            TongCard tFlowerJingCard = new TongCard();
                                            tFlowerJingCard.Model = tCard.Model;
                                            tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                            tFlowerJingCard.mCard.Clear();
                                            tFlowerJingCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tFlowerJingCard);
                                            continue;
                                        }
                                    }
                                }
                                //等于半静牌
                                if (bTongFlag[1] == false)
                                {
                                    if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                    {
                                        bTongFlag[1] = true;
                                        TongCard tJingCard = new TongCard();
                                        tJingCard.Model = tCard.Model;
                                        tJingCard.mTongType = TongCardType.DOUBLETONG;
                                        tJingCard.mCard.Clear();
                                        tJingCard.mCard.Add(nIndex);
                                        m_SwapUpTongList.Add(tJingCard);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {                
                // The hand card's model is not jing. For TONG melds, a flower meld of the hand
                // card's model is split into single picks and any other flower meld is offered
                // whole. A meld without flower is offered only when its model differs from the
                // hand card's, so a plain tong of the same model is never offered.
                for ( int i = 0; i < m_TongList.Count; ++i )
                {
                    if (m_TongList[i].mTongType == TongCardType.TONG)
                    {
                        TongCard tCard = m_TongList[i];
                        if (GameManager.CardLog.IsHaveFlower(tCard.Model))
                        {
                            if (GameManager.CardLog.IsJing(tCard.Model))
                            {

                                // The model here is derived from the hand card index with / 5, the
                                // same way hand slots are indexed.
                                if (tCard.Model == mSwapDownTong.mCard[0] / 5)
                                {
                                    bool[] bTongFlag = new bool[3];
                                    for ( int t = 0; t < 3; ++t)
                                    {
                                        bTongFlag[t] = false;
                                    }

                                    for (int j = 0; j < tCard.mCard.Count; ++j)
                                    {
                                        int nIndex = tCard.mCard[j];
                                        //静牌

                                        if (bTongFlag[2] == false)
                                        {
                                            if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                            {
                                                bTongFlag[2] = true;
                                                TongCard tBlackOrcolorCard = new TongCard();
                                                tBlackOrcolorCard.Model = tCard.Model;
                                                tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                                tBlackOrcolorCard.mCard.Clear();
                                                tBlackOrcolorCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tBlackOrcolorCard);
                                                continue;
                                            }
                                        }
                                        if (bTongFlag[0] == false)
                                        {
                                            //花静牌
                                            if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                               && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                            {
                                                if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                                {
                                                    bTongFlag[0] = true;
                                                    TongCard tFlowerJingCard = new TongCard();
                                                    tFlowerJingCard.Model = tCard.Model;
                                                    tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                                    tFlowerJingCard.mCard.Clear();
                                                    tFlowerJingCard.mCard.Add(nIndex);
                                                    m_SwapUpTongList.Add(tFlowerJingCard);
                                                    continue;
                                                }
                                            }
                                        }
                                        //等于半静牌
                                        if (bTongFlag[1] == false)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                            {
                                                bTongFlag[1] = true;
                                                TongCard tJingCard = new TongCard();
                                                tJingCard.Model = tCard.Model;
                                                tJingCard.mTongType = TongCardType.DOUBLETONG;
                                                tJingCard.mCard.Clear();
                                                tJingCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tJingCard);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    m_SwapUpTongList.Add(tCard);
                                }
                            }
                            else
                            {
                                if (tCard.Model == mSwapDownTong.Model)
                                {
                                    bool[] bTongFlag = new bool[2];
                                    for ( int t = 0; t < 2; ++t)
                                    {
                                        bTongFlag[t] = false;
                                    }
                                    for (int j = 0; j < tCard.mCard.Count; ++j)
                                    {
                                        int nIndex = tCard.mCard[j];
                                        if (bTongFlag[0] == false)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACKFLOWER)
                                            {
                                                bTongFlag[0] = true;
                                                TongCard tBlackFlowerCard = new TongCard();
                                                tBlackFlowerCard.Model = tCard.Model;
                                                tBlackFlowerCard.mTongType = TongCardType.DOUBLETONG;
                                                tBlackFlowerCard.mCard.Clear();
                                                tBlackFlowerCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tBlackFlowerCard);
                                                continue;
                                            }

                                        }
                                        if (bTongFlag[1] == false)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACK)
                                            {
                                                bTongFlag[1] = true;
                                                TongCard tBlackCard = new TongCard();
                                                tBlackCard.Model = tCard.Model;
                                                tBlackCard.mTongType = TongCardType.DOUBLETONG;
                                                tBlackCard.mCard.Clear();
                                                tBlackCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tBlackCard);
                                            }


                                        }
                                    }
                                }
                                else
                                {
                                    m_SwapUpTongList.Add(tCard);
                                }
                            }
                        }
                        else
                        {
                            if (tCard.Model != mSwapDownTong.Model)
                            {
                                m_SwapUpTongList.Add(tCard);
                            }
                        }
                    }
                    // DOUBLETONG melds get the same three-way, flower-and-plain or first-card
                    // treatment as above, whatever their model.
                    if (m_TongList[i].mTongType == TongCardType.DOUBLETONG)
                    {
                        TongCard tCard = m_TongList[i];
                        if (GameManager.CardLog.IsHaveFlower(tCard.Model))
                        {
                            if (GameManager.CardLog.IsJing(tCard.Model))
                            {
                                bool[] bTongFlag = new bool[3];
                                for ( int t = 0; t < 3; ++t)
                                {
                                    bTongFlag[t] = false;
                                }
                                for (int j = 0; j < tCard.mCard.Count; ++j)
                                {
                                    int nIndex = tCard.mCard[j];
                                    if (bTongFlag[2] == false)
                                    {
                                        //静牌
                                        if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                        {
                                            bTongFlag[2] = true;
                                            TongCard tBlackOrcolorCard = new TongCard();
                                            tBlackOrcolorCard.Model = tCard.Model;
                                            tBlackOrcolorCard.mTongType = TongCardType.DOUBLETONG;
                                            tBlackOrcolorCard.mCard.Clear();
                                            tBlackOrcolorCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tBlackOrcolorCard);
                                            continue;
                                        }
                                    }
                                    if (bTongFlag[0] == false )
                                    {
                                        //花静牌
                                        if (nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                             && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                        {
                                            if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.FLOWERJING)
                                            {
                                                bTongFlag[0] = true;
                                                TongCard tFlowerJingCard = new TongCard();
                                                tFlowerJingCard.Model = tCard.Model;
                                                tFlowerJingCard.mTongType = TongCardType.DOUBLETONG;
                                                tFlowerJingCard.mCard.Clear();
                                                tFlowerJingCard.mCard.Add(nIndex);
                                                m_SwapUpTongList.Add(tFlowerJingCard);
                                                continue;
                                            }
                                        }
                                    }
                                    //等于半静牌
                                    if (bTongFlag[1] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.JING)
                                        {
                                            bTongFlag[1] = true;
                                            TongCard tJingCard = new TongCard();
                                            tJingCard.Model = tCard.Model;
                                            tJingCard.mTongType = TongCardType.DOUBLETONG;
                                            tJingCard.mCard.Clear();
                                            tJingCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tJingCard);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bool[] bTongFlag = new bool[2];
                                for ( int t = 0; t < 2; ++t)
                                {
                                    bTongFlag[t] = false;
                                }
                                for (int j = 0; j < tCard.mCard.Count; ++j)
                                {
                                    int nIndex = tCard.mCard[j];
                                    if (bTongFlag[0] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACKFLOWER)
                                        {
                                            bTongFlag[0] = true;
                                            TongCard tblackFlowerCard = new TongCard();
                                            tblackFlowerCard.Model = tCard.Model;
                                            tblackFlowerCard.mTongType = TongCardType.DOUBLETONG;
                                            tblackFlowerCard.mCard.Clear();
                                            tblackFlowerCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tblackFlowerCard);
                                            continue;
                                        }

                                    }
                                    if (bTongFlag[1] == false)
                                    {
                                        if (GameManager.CardDef.GetCardShow(nIndex).mType == CardType.BLACK)
                                        {
                                            bTongFlag[1] = true;
                                            TongCard tBlackCard = new TongCard();
                                            tBlackCard.Model = tCard.Model;
                                            tBlackCard.mTongType = TongCardType.DOUBLETONG;
                                            tBlackCard.mCard.Clear();
                                            tBlackCard.mCard.Add(nIndex);
                                            m_SwapUpTongList.Add(tBlackCard);
                                        }


                                    }
                                }
                            }
                        }

                        else
                        {
                            int nIndex = tCard.mCard[0];

                            TongCard tBlackCard = new TongCard();
                            tBlackCard.Model = tCard.Model;
                            tBlackCard.mTongType = TongCardType.DOUBLETONG;
                            tBlackCard.mCard.Clear();
                            tBlackCard.mCard.Add(nIndex);
                            m_SwapUpTongList.Add(tBlackCard);
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Meld-side choices when the hand-side choice has several cards. Every TONG meld is offered
    /// whole. A DOUBLETONG with flower yields up to three single cards: the first joker-index card,
    /// the first non-joker BLACKFLOWER or FLOWERJING, and the first BLACK or JING. Each keeps the
    /// meld's own type. A DOUBLETONG without flower yields its first card.
    /// </summary>
    public void FillSwapUpTongList()
    {
       
        for (int i = 0; i < m_TongList.Count; ++i)
        {
            if (m_TongList[i].mTongType == TongCardType.TONG)
            {
                m_SwapUpTongList.Add(m_TongList[i]);
            }
            if (m_TongList[i].mTongType == TongCardType.DOUBLETONG)
            {
                TongCard tCard = m_TongList[i];
                if (GameManager.CardLog.IsHaveFlower(tCard.Model))
                
                     {
                        bool[] bTongFlag = new bool[3];
                        for ( int t = 0; t < 3; ++t)
                        {
                            bTongFlag[t] = false;
                        }
                        for (int j = 0; j < tCard.mCard.Count; ++j)
                        {
                            int nIndex = tCard.mCard[j];
                            // The card type is read once and serves both the flower check and the
                            // plain check below.
                            CardType nTp = GameManager.CardDef.GetCardShow(nIndex).mType;
                            if (bTongFlag[2] == false)
                            {
                                if (nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER || nIndex == (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                {
                                    bTongFlag[2] = true;
                                    TongCard tBlackOrcolorCard = new TongCard();
                                    tBlackOrcolorCard.Model = tCard.Model;
                                    tBlackOrcolorCard.mTongType = tCard.mTongType;
                                    tBlackOrcolorCard.mCard.Add(nIndex);
                                    m_SwapUpTongList.Add(tBlackOrcolorCard);
                                    continue;
                                }
                            }
                        
                                if (bTongFlag[0] == false
                                    && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER
                                    && nIndex != (int)g_cbCardIndex.INDEX_CARD_INDEX_COLOR_JOKER)
                                {
                                    if (nTp == CardType.BLACKFLOWER || nTp == CardType.FLOWERJING)
                                    {
                                        bTongFlag[0] = true;
                                        TongCard tFlowerJingCard = new TongCard();
                                        tFlowerJingCard.Model = tCard.Model;
                                        tFlowerJingCard.mTongType = tCard.mTongType;
                                        tFlowerJingCard.mCard.Add(nIndex);
                                        m_SwapUpTongList.Add(tFlowerJingCard);
                                        continue;
                                    }
                                }

                            if (bTongFlag[1] == false)
                            {
                                if (nTp == CardType.BLACK || nTp == CardType.JING)
                                {
                                    bTongFlag[1] = true;
                                    TongCard tJingCard = new TongCard();
                                    tJingCard.Model = tCard.Model;
                                    tJingCard.mTongType = tCard.mTongType;
                                    tJingCard.mCard.Add(nIndex);
                                    m_SwapUpTongList.Add(tJingCard);
                                }
                            }
                        }
                    }
                    else
                    {
                        TongCard tBlackCard = new TongCard();
                        tBlackCard.Model = tCard.Model;
                        tBlackCard.mTongType = tCard.mTongType;
                        tBlackCard.mCard.Add(tCard.mCard[0]);
                        m_SwapUpTongList.Add(tBlackCard);
                    }
                
            }
        }
    }
    /// <summary>
    /// Flag 1 stores the hand-side choice from m_SwapTongList and flag 2 the meld-side choice from
    /// m_SwapUpTongList. The index must be valid for that list. Any other flag leaves both stored
    /// choices unchanged and sends an empty new TongCard.
    /// </summary>
    public void SeletSwapTong(int index,int swapFlag)
    {
        TongCard card=new TongCard();
        switch (swapFlag)
        {
            case 1:
                card = m_SwapTongList[index];
                mSwapDownTong = card;
                break;
            case 2:
                card = m_SwapUpTongList[index];
                mSwapUpTong = card;
                // A single joker-index hand card paired with a single meld card takes that meld's
                // model. Result 4 then compares matching models: a joker chosen against a card
                // from model 7 gets Model 7, so the same-model branch puts it in place of that
                // card.
                if (mSwapDownTong.mCard.Count == 1 && mSwapDownTong.mCard[0] >= (int)g_cbCardIndex.INDEX_CARD_INDEX_BlACK_JOKER && mSwapUpTong.mCard.Count ==1)
                {
                    mSwapDownTong.Model = mSwapUpTong.Model;
                }
                break;
            default:
                break;
            
        }
        // The message is sent for every flag value, with the flag and the chosen card.
        MSG_CLIENT2CENTER_SWAPTONG msg;
        msg.mId = (uint)MSGID.MSG_CLIENT2CENTER_SWAPTONG;
        msg.mAccId = Net.msInstance.GetAccID();
        msg.mFlag = (uint)swapFlag;
        msg.mTongCard = card;
        byte[] pData = msg.ToBytes();
        Net.msInstance.SendMessage(pData, pData.Length);
    }
}
