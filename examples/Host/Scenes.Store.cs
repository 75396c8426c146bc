// The store part's scene objects: the rank, shop, reward and notice panels' contents, the prize
// claim form, the share button, and the web notice board on the login screen.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddStore()
	{
		// Rank: the grid lays its rows out; each row is made from the row prefab.
		SceneBuilder.msBeside[typeof(RankMoneyGrid)] = new Type[] { typeof(UIGrid) };
		SceneBuilder.msWire[typeof(RankMoneyGrid)] = c => ((RankMoneyGrid)c).mMoneyRankItem = SceneBuilder.Prefab(typeof(RankMoneyItem));
		// Rewards: one item per task reward (time, wins, games), each with its get and in-progress buttons.
		SceneBuilder.msArrayLength["RewardUI.mRewardItems"] = 3;
		SceneBuilder.msArrayLength["RewardItem.mButton"] = 2;
		// Notice panel: seven login-reward days and the two receive buttons.
		SceneBuilder.msArrayLength["NotifyPanelUI.mRewardSprite"] = 7;
		SceneBuilder.msArrayLength["NotifyPanelUI.mReceivbutton"] = 2;
		// The prize claim form starts hidden; its Show opens it.
		Add("MainScene", typeof(RewardCommitUI));
		SceneBuilder.msWire[typeof(RewardCommitUI)] = c => c.gameObject.SetActive(false);
		Add("MainScene", typeof(Share), typeof(UISprite), typeof(BoxCollider));
		// The web notice board on the login screen: its items show as the page fills them, and
		// the detail panel opens on an item.
		Add("LoginScene", typeof(NoticeInfo));
		SceneBuilder.msHidden.Add("NoticeInfo.mItem");
		SceneBuilder.msHidden.Add("NoticeInfo.mNotcieShowPanel");
		SceneBuilder.msWire[typeof(NoticeInfo)] = c =>
		{
			NoticeInfo notice = (NoticeInfo)c;
			Under(notice.mNotcieShowPanel, notice.mTitle, notice.mTime, notice.mContent);
		};
	}
}
