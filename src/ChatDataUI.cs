/*
 * Shows the shared chat history in a UITextList and registers itself with GameManager.msChat while
 * enabled, so each new message redraws it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatDataUI : MonoBehaviour
{
	private UITextList mHistoryChat;

	public void OnEnable()
	{
		if (GameManager.msChat != null)
		{
			GameManager.msChat.SetUI(this);
		}
	}

	public void OnDisable()
	{
		if (GameManager.msChat != null)
		{
			GameManager.msChat.SetUI(null);
		}
	}

	void Awake () 
    {
		mHistoryChat = gameObject.GetComponent<UITextList>();
	}
	
	// Use this for initialization
	void Start () 
    {
		// Start wipes both the view and the stored history.
		mHistoryChat.Clear();
		GameManager.msChat.ClearData();
	}

	public void UpdateUI()
	{
		List<string> recordList =  GameManager.msChat.GetRecord();
		// With no records the view is left as it is rather than cleared.
		if(recordList.Count <= 0)
		{
			return;
		}
		mHistoryChat.Clear();
		for (int i = 0; i < recordList.Count; i++)
		{
			mHistoryChat.Add(recordList[i]);
		}
	}
}
