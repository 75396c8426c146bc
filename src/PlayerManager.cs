/*
 * Owns the three player slots, an AvatarPlayer at index 0 and plain Players at 1 and 2. It passes
 * round clears and full resets to each of them and clears the table data afterwards.
 */
using System.Collections.Generic;

public class PlayerManager
{
    private List<Player> m_PlayerList;

    public PlayerManager()
    {
        m_PlayerList = new List<Player>();
        m_PlayerList.Add(new AvatarPlayer());
        m_PlayerList.Add(new Player());
        m_PlayerList.Add(new Player());
    }

    /// <summary>
    /// Linear search by PlayerID that returns the first match or null. After Reset every id is 0,
    /// so looking up 0 returns index 0.
    /// </summary>
    public Player this[uint id]
    {
        get
        {
            for (int i = 0; i < m_PlayerList.Count; ++i)
            {
                if (m_PlayerList[i].PlayerID == id)
                {
                    return m_PlayerList[i];
                }
            }

            return null;
        }
    }

    public Player GetPlayer(int index)
    {
        return m_PlayerList[index];
    }

    public void ClearGameData()
    {
        for (int i = 0; i < m_PlayerList.Count; ++i)
        {
            m_PlayerList[i].ClearGameData();
        }

        GameManager.TableData.Clear();
    }

    public void Reset(uint nMainSeatNumber)
    {
        for (int i = 0; i < m_PlayerList.Count; ++i)
        {
            m_PlayerList[i].Reset();
        }

        GameManager.TableData.Clear();
        // Set after the loop, because each Player.Reset zeroes the seat number of every listed
        // player.
        GameManager.MainPlayer.SeatNumber = nMainSeatNumber;
    }

    ~PlayerManager()
    {
        m_PlayerList.Clear();
        m_PlayerList = null;
    }
}
