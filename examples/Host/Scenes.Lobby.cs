// The lobby's own objects: the header, the clock, the "more" menu, the help pages, and what the
// info and settings panels hold (the profile dialogs, the head pickers, the switches).
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddLobby()
	{
		Add("MainScene", typeof(SimplePlayerInfoUI));
		SceneBuilder.msBeside[typeof(BeiJingTime)] = new Type[] { typeof(UILabel) };
		Add("MainScene", typeof(BeiJingTime));

		// The "more" menu: six sliding slots, each tween's finish calling its handler.
		Add("MainScene", typeof(MainTopRightBtn));
		SceneBuilder.msArrayLength["MainTopRightBtn.mTweenTopRight"] = 6;
		SceneBuilder.msArrayLength["MainTopRightBtn.mTweenScaleRight"] = 6;
		SceneBuilder.msWire[typeof(MainTopRightBtn)] = c =>
		{
			MainTopRightBtn menu = (MainTopRightBtn)c;
			Action[] finished = { menu.OnSetingFinished, menu.OnFriendFinished, menu.OnRankFinished, menu.OnShopFinished, menu.OnRewardFinished, menu.OnAnoticeFinished };
			for (int i = 0; i < 6; ++i) menu.mTweenTopRight[i].AddOnFinished(finished[i]);
		};

		// The help pages: five buttons with ids 0-4 open the page of that index.
		Add("MainScene", typeof(HelpPanelUI));
		SceneBuilder.msCarries["HelpPanelUI.mHelpDetail"] = new Type[] { typeof(HelpDetail) };
		SceneBuilder.msHidden.Add("HelpPanelUI.mHelpDetail");
		SceneBuilder.msArrayLength["HelpDetail.mPages"] = 5;

		// The info panel's dialogs, each hidden until its button opens it.
		Dialog("PlayerInfoUI.mManHeadSelect", typeof(HeadSelect));
		Dialog("PlayerInfoUI.mWomanHeadSelect", typeof(HeadSelect));
		Dialog("PlayerInfoUI.mResetCodePanel", typeof(CodeManage));
		Dialog("PlayerInfoUI.mPhoneBoundPanel", typeof(PhoneBound));
		Dialog("PlayerInfoUI.mPhoneUnBoundPanel", typeof(PhoneUnbound));
		Dialog("PlayerInfoUI.mCommitCardPanel", typeof(CommitCard));
		SceneBuilder.msArrayLength["CodeManage.mInput"] = 4;
		SceneBuilder.msBeside[typeof(HeadSelect)] = new Type[] { typeof(HeadToggles) };
		SceneBuilder.msWire[typeof(PlayerInfoUI)] = c =>
		{
			PlayerInfoUI info = (PlayerInfoUI)c;
			// The sex toggles are one group; only the boy toggle reports the change.
			info.mBoySexSelect.group = 1;
			info.mGirlSexSelect.group = 1;
			info.mBoySexSelect.onChange = info.OnSelectSex;
			// Reset from the lobby: the logged-in account's phone.
			info.mResetCodePanel.GetComponent<CodeManage>().mLevel = 1;
		};
		SceneBuilder.msWire[typeof(HeadToggles)] = c =>
		{
			HeadToggles heads = (HeadToggles)c;
			HeadSelect select = heads.GetComponent<HeadSelect>();
			UIToggle[] toggles = { heads.mHead1, heads.mHead2, heads.mHead3, heads.mHead4, heads.mHead5, heads.mHead6 };
			Action[] handlers = { select.OnHead1, select.OnHead2, select.OnHead3, select.OnHead4, select.OnHead5, select.OnHead6 };
			for (int i = 0; i < 6; ++i)
			{
				toggles[i].group = 2;
				toggles[i].onChange = handlers[i];
			}
		};

		// The settings panel's on/off pairs: button i reports id i.
		SceneBuilder.msArrayLength["MusicControl.m_Buttons"] = 6;
		SceneBuilder.msWire[typeof(MusicControl)] = c =>
		{
			ClickEnableWidget[] buttons = ((MusicControl)c).m_Buttons;
			for (int i = 0; i < buttons.Length; ++i) buttons[i].mID = i;
		};
	}

	static void Dialog(string field, params Type[] types)
	{
		SceneBuilder.msCarries[field] = types;
		SceneBuilder.msHidden.Add(field);
	}
}

/// <summary>The six toggles of a head picker, as the scene holds them under HeadSelect.</summary>
public class HeadToggles : MonoBehaviour
{
	public UIToggle mHead1;
	public UIToggle mHead2;
	public UIToggle mHead3;
	public UIToggle mHead4;
	public UIToggle mHead5;
	public UIToggle mHead6;
}
