/*
 * Stores chat lines as "name:content" strings and redraws the attached ChatDataUI after each
 * addition.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatHistory
{
	private ChatDataUI mUI = null;
	private List<string> mRecord = new List<string>();

	public void SetUI(ChatDataUI ui)
	{
		mUI = ui;
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
	}

	public void AddChat(string Name, string Content)
	{
		string chat= Name + ":" + Content + "\n";
		mRecord.Add(chat);
		//聊天记录太多时 只保留最新50条
		if(mRecord.Count >= 100)
		{
			List<string> TempchatRecord = new List<string>();
			for(int i = mRecord.Count - 50; i < mRecord.Count; i++)
			{
				TempchatRecord.Add(mRecord[i]); 
			}
			mRecord = TempchatRecord;
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
	}

	public List<string> GetRecord()
	{
		return mRecord;
	}

	public void ClearData()
	{
		mRecord.Clear();
	}
}
