using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 结算面板: one PlayerHuInfo row per player; for a won hand also the winning arrangement, the
/// table melds, 破花数目 and the rate.
/// </summary>
public class QingHuPanel : MonoBehaviour
{
	public PlayerHuInfo[] mPlayerInfos;
	public UILabel mInfoLabel;
	public UIGrid mGrid;
	public GameObject TongZuType;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void ResetData(QingHu hu)
	{
		SetPlayers(hu.mPlayerData);
		mInfoLabel.text = "破花: " + hu.PoNum.ToString() + "  赔率: " + hu.Reward.ToString();

		TableViewUtil.ClearRows(mGrid);
		int count = TableViewUtil.AddUnionRows(mGrid, TongZuType, hu.mHuStruct);
		TableViewUtil.AddRows(mGrid, TongZuType, hu.mCardTongList, count);
	}

	/// <summary>
	/// 黄牌: only the players' rows.
	/// </summary>
	public void ResetData(List<PlayerHuData> playerData)
	{
		SetPlayers(playerData);
		mInfoLabel.text = "黄牌";
		TableViewUtil.ClearRows(mGrid);
	}

	public void OnCloseClick()
	{
		gameObject.SetActive(false);
	}

	private void SetPlayers(List<PlayerHuData> playerData)
	{
		for (int i = 0; i < mPlayerInfos.Length; ++i)
		{
			if (i < playerData.Count)
			{
				mPlayerInfos[i].SetData(playerData[i]);
			}
			else
			{
				mPlayerInfos[i].Clear();
			}
		}
	}
}
