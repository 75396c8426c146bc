/*
 * Binds one seat's widgets to a player and registers with the player at mShowIndex while enabled.
 * Setters cover the name, head, sex, ready state, dealer order, tongs and double flag. The chat
 * methods show a bubble and append the line to the chat log when one exists; preset phrases also
 * play a sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerUI : MonoBehaviour
{
	private uint mSex;
	private uint mHeadIndex;
	
	public ReadyBase mReady;
	public UILabel mPlayerNameLabel;
	
	public GameObject mHead;
	public UISprite mHeadSprite;
	
	public UISprite mZhuangIndex;
	public GameObject mDoubleObject;
	
	public TableClockUI mClockUI;
	
	
	public int mShowIndex;

	public ReadyBase.ReadyState ReadyState
	{
		set
		{
			mReady.State = value;
		}
	}

	public int SendCardNum
	{
		set
		{
			// Returns early when no order sprite is assigned. Values 0, 1 and 2 pick a sprite, and
			// any other value clears the sprite name.
			if (mZhuangIndex == null)
			{
				return;
			}

			string spriteName = string.Empty;
			
			switch (value)
			{
			case 0:
				spriteName = "Table_Icon_First";
				break;
			case 1:
				spriteName = "Table_Icon_Seccond";
				break;
			case 2:
				spriteName = "Table_Icon_Third";
				break;
			}
			mZhuangIndex.spriteName = spriteName;
		}
	}
	
	public DisplayGroup mTongCardGroup;
	public List<TongCard> ListTongCard
	{
		set
		{
			mTongCardGroup.ResetGroup(value);
		}
	}
	
	public string PlayerName
	{
		set
		{
			mPlayerNameLabel.text = value;
		}
	}
	
	public uint HeadIndex
	{
		set
		{
			mHeadIndex = value;
			// 1000 hides the head. Otherwise the sprite name joins sex and index+1, so sex 1 with
			// index 2 gives "LH13". Sex rebuilds the same name, so either setter may run first,
			// but only this one changes mHead's visibility.
			if (mHeadIndex == 1000)
			{
				mHead.SetActive(false);
				mHeadSprite.enabled = false;
			}
			else
			{
				mHead.SetActive(true);
				mHeadSprite.enabled = true;
				mHeadSprite.spriteName = "LH" + mSex.ToString() + (mHeadIndex + 1).ToString();
			}
		}
	}
	
	public uint Sex
	{
		set
		{
			mSex = value;
			if (mHeadIndex == 1000)
			{
				mHeadSprite.enabled = false;
			}
			else
			{
				mHeadSprite.enabled = true;
				mHeadSprite.spriteName = "LH" + mSex.ToString() + (mHeadIndex + 1).ToString();
			}
		}
	}
	
	
	public uint VipLevel
	{
		set
		{
		}
	}
	
	public bool IsDouble
	{
		set
		{
			mDoubleObject.SetActive(value);
		}
	}
	public FaceAnimation mFaceAnimation;
	void OnEnable()
	{
		if (GameManager.PlayerMgr != null)
			GameManager.PlayerMgr.GetPlayer(mShowIndex).SetPlayerUI(this);
	}
	
	void OnDisable()
	{
		if (GameManager.PlayerMgr != null)
			GameManager.PlayerMgr.GetPlayer(mShowIndex).SetPlayerUI(null);
	}

	static string[] mParseText = { "你这是要逆天的节奏啊！", "我打错牌啦，整个一个怀具啊！", "我了个去的，我的牌太奇葩啦！", "我得意的笑，我得意的笑~~~", "我一秒钟几十万上下的，你快点~", "美女，我们交换电话吧！", "土豪，我们做个朋友吧！" };

	public ChatShowUI mChatUI;
	public void ParseChat(int index)
	{
		// Only 0 to 5 are accepted. For index 5, a player with a nonzero sex gets the seventh
		// phrase instead, while the sound is still chosen from index 5 and the sex flag.
		if (index < 0 || index >5)
		{
			return;
		}

		if (index == 5 && mSex > 0)
		{
			mChatUI.SetText("土豪，我们做个朋友吧！");

			if (GameManager.msChat != null)
			{
				GameManager.msChat.AddChat(mPlayerNameLabel.text, mParseText[6]);
			}
		}
		else
		{
			mChatUI.SetText(mParseText[index]);

			if (GameManager.msChat != null)
			{
				GameManager.msChat.AddChat(mPlayerNameLabel.text, mParseText[index]);
			}
		}

		// play sound
		SoundMgr.msInstance.PlayParseSound(mSex == 0, index);

	}
	

	public void TextChat(string content)
	{
		mChatUI.SetText(content);
		
		if (GameManager.msChat != null)
		{
			GameManager.msChat.AddChat(mPlayerNameLabel.text, content);
		}
	}

	public void FaceChat(int index)
	{
		mFaceAnimation.Play(index);
	}

	public void ShowClock(int time)
	{
		mClockUI.Show(time);
	}
	
	public void HideClock()
	{
		mClockUI.Hide();
	}
	
	public void HideBgReady()
	{
		mReady.gameObject.SetActive(false);
	}
}
