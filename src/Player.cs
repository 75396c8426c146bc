/*
 * Keeps one seated player's table state and mirrors it onto an optional PlayerUI. Each forwarding
 * setter stores the value and, when a UI is attached, pushes it at once. SetPlayerUI replays the
 * cached values when a UI is attached later, so setters may run before or after attachment.
 * OnPlayerEnterTable fills the seat, ClearGameData clears per-round state, and Reset (also reached
 * through OnPlayerLeaveTable) empties the seat. OnTong keeps the meld list grouped by type and
 * hands it to the UI again after every change.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player
{
    private string mPlayerName = string.Empty;
    private uint mID = 0;

    private uint mSeatNumber = 0;

    private PlayerUI mPlayerUI;

	/// <summary>
	/// Cached so that SetPlayerUI can replay it to a UI attached after the state was set.
	/// </summary>
	private ReadyBase.ReadyState mReadyState;
	
	public  bool    m_isUseDoubleCard = false;

    public uint m_sex = 0;	
	/// <summary>
	/// 1000 is the starting value, and Reset restores it; the same holds for m_title and m_vipLevel
	/// below.
	/// </summary>
	protected uint m_nHeadIndex = 1000;	
	
	public uint m_title = 1000;	
	public uint m_vipLevel = 1000;
    public float m_winratio = 0;
    /// <summary>
    /// The constructor seeds this meld list, OnTong inserts and replaces entries in type order, and
    /// ClearGameData empties it.
    /// </summary>
    protected List<TongCard> m_TongList = new List<TongCard>();

    // constructor
    public Player()
    {
        // Seeds five placeholder entries, each holding four cards of value 1, Model 0 and type
        // ADDFAN. They last only until the first ClearGameData, which empties the list.
        for (int i = 0; i < 5; i++)
        {
            TongCard tCard = new TongCard();
            tCard.mCard = new List<int>();
            for (int j = 0; j < 4; j++)
            {
                tCard.mCard.Add(1);
            }
            tCard.Model = 0;
            tCard.mTongType = TongCardType.ADDFAN;
            m_TongList.Add(tCard);
        }
    }

    // properties
    public uint PlayerID
    {
        get { return mID; }
        set { mID = value; }
    }

    public uint SeatNumber
    {
        get { return mSeatNumber; }
        set { mSeatNumber = value; }
    }

	public ReadyBase.ReadyState ReadyState
	{
		get{ return mReadyState; }
		set{ 
			mReadyState = value; 
			if ( mPlayerUI != null )
                mPlayerUI.ReadyState = value;
		}
	}
	
    public string PlayerName
    {
        get { return mPlayerName;  }
        set
        {
            mPlayerName = value;
            if ( mPlayerUI != null )
                mPlayerUI.PlayerName = value;
        }
    }
	
	public uint HeadIndex
    {
        get { return m_nHeadIndex;  }
        set
        {
            m_nHeadIndex = value;
            if ( mPlayerUI != null )
                mPlayerUI.HeadIndex = value;
        }
    }
	
	public uint Sex
    {
        get { return m_sex; }
        set
        {
            m_sex = value;
            if (mPlayerUI != null)
                mPlayerUI.Sex = value;
        }
    }
	
	/// <summary>
	/// Title and Winratio only store the value and send nothing to the UI; SetPlayerUI does not
	/// replay them either.
	/// </summary>
	public uint Title
    {
        get { return m_title; }
        set
        {
            m_title = value;            
        }
    }
	
	public uint VipLevel
    {
        get { return m_vipLevel;}
        set
        {
            m_vipLevel = value;
            if (mPlayerUI != null)
                mPlayerUI.VipLevel = value;
        }
    }

    public float Winratio
    {
        get { return m_winratio;}
        set
        {
            m_winratio = value;
        }
    }
	
	public bool IsUseDoubleCard
    {
        get { return m_isUseDoubleCard;}
        set
        {
            m_isUseDoubleCard = value;
            if ( mPlayerUI != null )
                mPlayerUI.IsDouble = value;
        }
    }	
	
	/// <summary>
	/// Write-only. The count is forwarded and never stored, so it is lost when no UI is attached,
	/// and SetPlayerUI always sends 3 in its place.
	/// </summary>
	public int SendCards
	{
	    set
        {
            if(mPlayerUI != null)
                mPlayerUI.SendCardNum = value;
        }
    }

    // methodes
	public virtual void OnReady( bool isDouble )
	{
        ReadyState = ReadyBase.ReadyState.READIED;
        IsUseDoubleCard = isDouble;
    }

    /// <summary>
    /// ClearGameData runs first and sets ReadyState to NORMAL; the assignment after it makes HIDE
    /// the final state. mID and mSeatNumber are written through their fields, so no UI update
    /// happens for them.
    /// </summary>
    public virtual void Reset()
    {
        ClearGameData();

        mID = 0;
        mSeatNumber = 0;
        ReadyState = ReadyBase.ReadyState.HIDE;
        PlayerName = string.Empty;

		HeadIndex = 1000;
		Sex		  = 0;
		Title	  = 1000;
        VipLevel  = 1000;
    }

    /// <summary>
    /// Per-round reset that keeps the seat's identity. UpdateTongList at the end hands the emptied
    /// meld list to the UI so the shown melds clear too.
    /// </summary>
    public virtual void ClearGameData()
    {
        ReadyState = ReadyBase.ReadyState.NORMAL;
        SendCards = 3;
		IsUseDoubleCard = false;
        HideClock();
        m_TongList.Clear();
        
        UpdateTongList();
    }

    /// <summary>
    /// Passing null detaches the UI. Every setter checks for null, so state then keeps updating in
    /// the fields only.
    /// </summary>
    public void SetPlayerUI( PlayerUI ui )
    {
        mPlayerUI = ui;
        if ( mPlayerUI != null )
        {
            mPlayerUI.PlayerName = mPlayerName;
            mPlayerUI.ReadyState = mReadyState;
            mPlayerUI.ListTongCard = m_TongList;
        mPlayerUI.HeadIndex = m_nHeadIndex;
        mPlayerUI.Sex = m_sex;
        mPlayerUI.VipLevel = m_vipLevel;
		mPlayerUI.IsDouble = m_isUseDoubleCard;
		mPlayerUI.SendCardNum = 3;
        }
    }

    public List<TongCard> GetTongList()
    {
        return m_TongList;
    }

    /// <summary>
    /// Assigns the list again so that the UI's ListTongCard setter runs after each change to the
    /// melds.
    /// </summary>
    protected void UpdateTongList()
    {
        if (mPlayerUI != null)
        {
            mPlayerUI.ListTongCard = m_TongList;
        }
    }

    public void OnPlayerEnterTable(uint playerID, string playerName, uint headIndex, uint sex, 
                                    uint title, uint vipLevel, int winratio, uint seat)
    {
       ReadyState = ReadyBase.ReadyState.NORMAL;
       PlayerID = playerID;
       PlayerName = playerName;
       SeatNumber = seat;

       HeadIndex = headIndex;
       Sex = sex;
       Title = title;
       VipLevel = vipLevel;
       // Turns a whole-number percentage into a fraction, e.g. 38 -> 0.38. The float copy makes
       // the division fractional instead of an integer division that would give 0.
       float ratio = winratio;
       Winratio = ratio/100;
    }

    public void OnPlayerLeaveTable()
    {
        Reset();
    }

    public void OnPlayerSendCards(int num, int nOutCardSort)
    {
        // Hides the ready marker both through the ReadyState setter and through HideBgReady.
        ReadyState = ReadyBase.ReadyState.HIDE;
		SendCards = nOutCardSort;

		mPlayerUI.HideBgReady();
    }

    public virtual void OnNotifyOutCard()
    {
        if ( mPlayerUI != null )
        {
            // Starts the UI clock with a fixed value of 40.
            mPlayerUI.ShowClock( 40 );
        }	
    }

    /// <summary>
    /// Adds a meld. The chosen insert positions keep the list grouped as DOUBLETONG, then KAIFAN
    /// and ADDFAN, then TONG, ZHAO, with DUI last. KAIFAN, ADDFAN and DOUBLETONG first replace at
    /// most one earlier entry. A type that no case handles leaves the list unchanged, but the sound
    /// and the UI update still run.
    /// </summary>
    public virtual void OnTong(TongCard tCard)
    {
        switch (tCard.mTongType)
        {
            case TongCardType.DUI:
                // Only DUI, ZHAO and KAIFAN take the extra card from PlayerPeekCurCard. It is
                // sorted in with the meld's own cards.
                tCard.mCard.Add(GameManager.TableData.PlayerPeekCurCard());
                tCard.mCard.Sort();
                m_TongList.Add(tCard);
                break;
            case TongCardType.ZHAO:
                // Defaults to the end when no DUI exists, so a ZHAO always lands before the first
                // DUI.
                int index = m_TongList.Count;
                for (int i = 0; i < m_TongList.Count; ++i )
                {
                    TongCard item = m_TongList[i];
                    if (item.mTongType == TongCardType.DUI)
                    {
                        index = i;
                        break;
                    }
                }
                tCard.mCard.Add(GameManager.TableData.PlayerPeekCurCard());
                tCard.mCard.Sort();
                m_TongList.Insert(index, tCard);
                break;
            case TongCardType.KAIFAN:
                // Removes at most one TONG: the first whose first card is 112 or whose Model
                // matches. The break also stops the loop right after RemoveAt shifts the later
                // items down.
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
                    if (item.mTongType == TongCardType.TONG)
                    {
                        if ((item.mCard[0] == 112) || (item.Model == tCard.Model))
                        {
                            m_TongList.RemoveAt(i);
                            break;
                        }
                    }
                }
                // Example: [ADDFAN, TONG(Model 3), DUI] receiving a KAIFAN of Model 3 loses the
                // TONG, giving [ADDFAN, DUI], and the KAIFAN is inserted at index 1.
                int kaifanIndex = m_TongList.Count;
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
                    if (( item.mTongType == TongCardType.TONG ) ||
                        ( item.mTongType == TongCardType.ZHAO ) ||
                        ( item.mTongType == TongCardType.DUI ))
                    {
                        kaifanIndex = i;
                        break;
                    }
                }
                m_TongList.Insert(kaifanIndex, tCard);
                // The card is added after insertion. mCard is a List, so the entry already in
                // m_TongList shares it and sees the card.
                tCard.mCard.Add(GameManager.TableData.PlayerPeekCurCard());
                tCard.mCard.Sort();
                break;
            case TongCardType.ADDFAN:
                // Replaces the first ZHAO with the same Model, if there is one. ADDFAN adds no
                // extra card.
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
                    if (item.mTongType == TongCardType.ZHAO)
                    {
                        if (item.Model == tCard.Model)
                        {
                            m_TongList.RemoveAt(i);
                            break;
                        }
                    }
                }
                int addfanIndex = m_TongList.Count;
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
                    if (( item.mTongType == TongCardType.TONG ) || 
                        ( item.mTongType == TongCardType.ZHAO ) ||
                        ( item.mTongType == TongCardType.DUI ))
                    {
                        addfanIndex = i;
                        break;
                    }
                }
                m_TongList.Insert(addfanIndex, tCard);
                break;
		case TongCardType.TONG:
                // Lands after any DOUBLETONG, KAIFAN, ADDFAN and earlier TONG entries, and ahead
                // of ZHAO and DUI.
                int tongIndex = m_TongList.Count;
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
				if (( item.mTongType == TongCardType.ZHAO ) ||
                        ( item.mTongType == TongCardType.DUI ))
                    {
                        tongIndex = i;
                        break;
                    }
                }
                m_TongList.Insert(tongIndex, tCard);
                break;
            case TongCardType.DOUBLETONG:
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
                    if (item.mTongType == TongCardType.TONG)
                    {
                        if ((item.mCard[0] == 112) || (item.Model == tCard.Model))
                        {
                            m_TongList.RemoveAt(i);
                            break;
                        }
                    }
                }

                // Goes right after the leading run of DOUBLETONG entries, so it sits in front of
                // every other type.
                int doubleTongIndex = m_TongList.Count;
                for (int i = 0; i < m_TongList.Count; ++i)
                {
                    TongCard item = m_TongList[i];
                    if (item.mTongType != TongCardType.DOUBLETONG)
                    {
                        doubleTongIndex = i;
                        break;
                    }
                }
                m_TongList.Insert(doubleTongIndex, tCard);
                break;
        }

		// Passes whether m_sex is 0, together with the meld type's numeric value.
		SoundMgr.msInstance.PlayTableSound(m_sex == 0 ,(int)(tCard.mTongType));
        UpdateTongList();
    }
	
	public virtual void OnSendCard(int cardIndex)
	{		
	}

    public virtual void OnOutCard(int cardIndex)
    {
        // Reports the card to the table data under this player's id before playing the sound and
        // hiding the clock.
        GameManager.TableData.PlayerOutCard(cardIndex, mID);

		SoundMgr.msInstance.PlayCardSound(m_sex == 0,cardIndex);    

        if (mPlayerUI != null)
        {
            mPlayerUI.HideClock();
        }
    }

    /// <summary>
    /// type 0 goes to ParseChat and type 1 goes to FaceChat. Any other type is ignored, as is every
    /// call when no UI is attached.
    /// </summary>
    public virtual void Chat(uint type, uint index)
    {
        if ( mPlayerUI == null )
        {
            return;
        }

        if ( type == 0)
        {
            mPlayerUI.ParseChat((int)index);
        }
        else if ( type == 1)
        {
            mPlayerUI.FaceChat((int)index);
        }
    }

    public virtual void TextChat(string text)
    {
        if (mPlayerUI != null)
        {
            mPlayerUI.TextChat(text);
        }
    }

    public void HideClock()
    {
        if (mPlayerUI != null)
        {
            mPlayerUI.HideClock();
        }
    }

    public void ShowClock(int nTime)
    {
        if (mPlayerUI != null)
        {
            mPlayerUI.ShowClock(nTime);
        }
    }
}
