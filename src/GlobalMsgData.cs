/*
 * Holds the latest broadcast text and match notice, and refreshes their optional views when either
 * changes. The broadcast list starts with one greeting line and holds exactly one entry after any
 * non-blank AddChat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetWork;


public class GlobalMsgData
{
   
    private GlobalMsgUI mUI;
    private MatchMessageUI mMatchUI;
    public List<string> mChatList = new List<string>();
    public string mMatchInfo = string.Empty;

    public GlobalMsgData()
    {
        mChatList.Add("欢迎来到花牌的世界");
    }
   
    public void SetUI(GlobalMsgUI ui)
    {
        mUI = ui;
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
    }

    public void SetMatchUI(MatchMessageUI ui)
    {
        mMatchUI = ui;
        if (mMatchUI != null)
        {
            mMatchUI.UpdateUI();
        }
    }

    public List<string> GetMsgList()
    {
        return mChatList;
    }

    public string GetMatchIno()
    {
        return mMatchInfo;
    }

    public void AddChat(string text,uint clear)
    {
        //防止空信息
        if(text.Trim() != string.Empty)
        {
            // A non-blank message replaces the whole list rather than appending to it. The view is
            // refreshed even when the text is blank.
            mChatList.Clear();
            mChatList.Add(text);    
        }
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
    }

    public void AddMatchInfo(string text)
    {
        mMatchInfo = text;
        if (mMatchUI != null)
        {
            mMatchUI.UpdateUI();
        }
    }
}
