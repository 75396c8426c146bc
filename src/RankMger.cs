/*
 * Stores two leaderboard lists and the player's own position on each, and refreshes an attached
 * rank panel whenever either is replaced. Lookups outside the two slots return null or the default
 * 1000 instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;
using NetWork;

public class LeaderBoardItemData
{
    public uint id;
    public uint num;
    public string name;
}

public class LeaderBoardData
{
    /// <summary>
    /// Only slot 0 has a name here; slot 1 is reached by its raw index.
    /// </summary>
    public enum RankType { RT_MONEY = 0 }

    private RankPanelUI mUI;

    private List<LeaderBoardItemData>[] mLearderBoardDatas;
    private int[] mSelfLevel;

    public LeaderBoardData()
    {
        mLearderBoardDatas = new List<LeaderBoardItemData>[2];
        mLearderBoardDatas[0] = new List<LeaderBoardItemData>();
        mLearderBoardDatas[1] = new List<LeaderBoardItemData>();

        mSelfLevel = new int[2];
        // 1000 is also the value GetSelfLevel returns for out-of-range ids.
        mSelfLevel[0] = 1000;
        mSelfLevel[1] = 1000;
    }

    public void SetUI(RankPanelUI ui)
    {
        mUI = ui;
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
    }

    public List<LeaderBoardItemData> GetData(uint uType)
    {
        if (uType >= mLearderBoardDatas.Length)
        {
            return null;
        }
        return mLearderBoardDatas[uType];
    }

    public int GetSelfLevel(int id)
    {
        if (id >= 0 && id < mSelfLevel.Length)
        {
            return mSelfLevel[id];
        }
        return 1000;
    }

    public void UpdateData(uint uType, uint uPos, List<LeaderBoardItemData> Data)
    {
        if (uType >= mLearderBoardDatas.Length)
        {
            return;
        }
        // Refills the same list object in place, so a list returned earlier by GetData sees the
        // new items.
        mLearderBoardDatas[uType].Clear();
        List<LeaderBoardItemData> list = mLearderBoardDatas[uType];
        for (int i = 0; i < Data.Count; i++)
        {
            list.Add(Data[i]);
        }
        if(mUI != null)
        {
            mUI.UpdateUI();
        }
    }

    public void UpdateSelfData(uint moneyLevel, uint topuplevel)
    {
        // Slot 0 takes the money position and slot 1 the top-up position; both are cast from uint
        // to int.
        mSelfLevel[0] = (int)moneyLevel;
        mSelfLevel[1] = (int)topuplevel;
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
    }
}
