using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared by the table views: card sprite names and TongGroup rows under a UIGrid.
/// </summary>
internal static class TableViewUtil
{
	public static string CardName(int card)
	{
		if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
		{
			return GameManager.CardDef.GetCardShow(card).mLName;
		}
		return GameManager.CardDef.GetCardShow(card).mName;
	}

	/// <summary>
	/// Old rows are detached before Destroy, so the grid does not lay them out again this frame.
	/// </summary>
	public static void ClearRows(UIGrid grid)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in grid.transform)
		{
			children.Add(child);
		}
		for (int i = 0; i < children.Count; ++i)
		{
			children[i].parent = null;
			Object.Destroy(children[i].gameObject);
		}
		grid.repositionNow = true;
	}

	/// <summary>
	/// receiver null: a row only for display, its button answers no click.
	/// </summary>
	public static TongGroup AddRow(UIGrid grid, GameObject prefab, TongCard tCard, bool swap, GameObject receiver, int id)
	{
		GameObject newGo = NGUITools.AddChild(grid.gameObject, prefab);
		newGo.name = "tongItem" + id;
		newGo.transform.localScale = new Vector3(1f, 1f, 1f);
		TongGroup tg = newGo.GetComponent<TongGroup>();
		tg.mButton.eventReceiver = receiver;
		tg.mButton.functionName = (receiver == null) ? string.Empty : "OnClickResponse";
		tg.mButton.SetID(id);
		tg.ResetGroup(tCard, swap);
		grid.repositionNow = true;
		return tg;
	}

	public static void AddRows(UIGrid grid, GameObject prefab, List<TongCard> listTong, int firstId)
	{
		for (int i = 0; i < listTong.Count; ++i)
		{
			AddRow(grid, prefab, listTong[i], false, null, firstId + i);
		}
	}

	/// <summary>
	/// One row per union of a winning hand, without a type label; SINGLE holds 1 card, TWO and
	/// TWOLINK 2, the others 3.
	/// </summary>
	public static int AddUnionRows(UIGrid grid, GameObject prefab, HuCardStruct huStruct)
	{
		for (int i = 0; i < huStruct.mCardUnionList.Count; ++i)
		{
			CardUnion union = huStruct.mCardUnionList[i];
			int count = 3;
			if (union.LinkType == HuCardUnionType.SINGLE)
			{
				count = 1;
			}
			else if (union.LinkType == HuCardUnionType.TWO || union.LinkType == HuCardUnionType.TWOLINK)
			{
				count = 2;
			}

			TongCard tCard = new TongCard();
			for (int j = 0; j < count; ++j)
			{
				tCard.mCard.Add(union[j]);
			}
			AddRow(grid, prefab, tCard, true, null, i);
		}
		return huStruct.mCardUnionList.Count;
	}
}

/// <summary>
/// 选择对/招/统的面板. Row buttons and the pass button (id -1) call OnClickResponse(id).
/// Closing by time passes.
/// </summary>
public class TongPanel : MonoBehaviour
{
	public UIGrid mGrid;
	public GameObject TongZuType;

	private float mShowTime = 0f;

	public void Show(float fShowTime)
	{
		mShowTime = fShowTime;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Sends nothing: called when the server has moved on (out-card turn, game reset).
	/// </summary>
	public void Hide()
	{
		mShowTime = 0f;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// nCurCard is -1 for a check of the own hand, else the discard, which the centre already
	/// shows; the candidates hold only hand cards.
	/// </summary>
	public void SetGroup(int nCurCard, List<TongCard> listTong)
	{
		TableViewUtil.ClearRows(mGrid);
		for (int i = 0; i < listTong.Count; ++i)
		{
			TableViewUtil.AddRow(mGrid, TongZuType, listTong[i], false, gameObject, i);
		}
	}

	public void OnClickResponse(int id)
	{
		Hide();
		GameManager.MainPlayer.SeletTong(id);
	}

	public void OnPassClick()
	{
		OnClickResponse(-1);
	}

	void Update()
	{
		if (mShowTime > 0f)
		{
			mShowTime -= Time.deltaTime;
			// 时间到自动过，赶在 20 秒的钟之前
			if (mShowTime <= 0f)
			{
				OnPassClick();
			}
		}
	}
}

/// <summary>
/// 胡牌确认面板: the winning arrangement and the player's melds. Closing by time declines.
/// </summary>
public class HuPanel : MonoBehaviour
{
	public UIGrid mGrid;
	public GameObject TongZuType;

	private float mWaitTime = 0f;

	public void Show(float fWaitTime)
	{
		mWaitTime = fWaitTime;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		mWaitTime = 0f;
		gameObject.SetActive(false);
	}

	public void Reset(HuCardStruct huStruct, List<TongCard> listTong)
	{
		TableViewUtil.ClearRows(mGrid);
		int count = TableViewUtil.AddUnionRows(mGrid, TongZuType, huStruct);
		TableViewUtil.AddRows(mGrid, TongZuType, listTong, count);
	}

	public void OnAcceptClick()
	{
		Hide();
		GameManager.MainPlayer.AcceptHu(true);
	}

	public void OnRefuseClick()
	{
		Hide();
		GameManager.MainPlayer.AcceptHu(false);
	}

	void Update()
	{
		if (mWaitTime > 0f)
		{
			mWaitTime -= Time.deltaTime;
			if (mWaitTime <= 0f)
			{
				OnRefuseClick();
			}
		}
	}
}

/// <summary>
/// 换统面板: mode 0 nothing to swap, 1 the hand candidates (going down), 2 the table candidates
/// (coming up). A choice is sent with the mode as the swap flag.
/// </summary>
public class SwapTongPanel : MonoBehaviour
{
	public SwapTongGroupPanel mGroupPanel;
	public UILabel mTipLabel;

	private int mMode = 0;

	void Awake()
	{
		mGroupPanel.mSwapTongPanel = this;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		mMode = 0;
		gameObject.SetActive(false);
	}

	public void SetGroup(int mode, List<TongCard> listTong)
	{
		mMode = mode;
		mGroupPanel.SetGroup(mode, listTong);

		switch (mode)
		{
		case 1:
			mTipLabel.text = "请选择要换下的牌";
			break;
		case 2:
			mTipLabel.text = "请选择要换上的牌";
			break;
		default:
			mTipLabel.text = "没有可以换的牌";
			break;
		}
	}

	public void SelectTong(int id)
	{
		if (mMode == 1 || mMode == 2)
		{
			int mode = mMode;
			Hide();
			GameManager.MainPlayer.SeletSwapTong(id, mode);
		}
	}

	public void OnCloseClick()
	{
		Hide();
	}
}

/// <summary>
/// 一个座位桌面上的统牌. A 112 card shows the back (GetCardShow gives face 28).
/// </summary>
public class DisplayGroup : MonoBehaviour
{
	public UIGrid mGrid;
	public GameObject TongZuType;

	public void ResetGroup(List<TongCard> listTong)
	{
		TableViewUtil.ClearRows(mGrid);
		TableViewUtil.AddRows(mGrid, TongZuType, listTong, 0);
	}
}
