/*
 * Store screen that registers with GameManager.Store while enabled. Click IDs 0–7 buy money
 * products and 8–15 buy items, passing each productID to UnityInteractive.RequestBuy. IDs 16–20
 * are voucher exchanges. They need a bound phone and enough dwGoldMoney, and are sent as a
 * feedback message titled "Reward".
 */
using UnityEngine;

public class StorePanelUI : LibClickResponseWidget 
{
	public GameObject ExChangePanel;
	public GameObject ExChangeButton;
	
	public void OnEnable()
	{
		if(GameManager.Store != null)
		{
			GameManager.Store.SetUI(this);
		}
	}
	
	public void OnDisable()
	{
		if(GameManager.Store != null)
		{
			GameManager.Store.SetUI(null);
		}
	}

	public  void UpdateUI()
	{
		
	}
	
	public override void OnWidgetClick (int ID)
	{
		StoreData data = GameManager.Store;
		// Each range maps onto array indices: ID 10 buys GetItemData()[2].
		if(ID >= 0 && ID < 8)
		{
			UnityInteractive.RequestBuy(data.GetMoneyData()[ID].productID);
		}else if(ID >= 8 && ID < 16)
		{
			UnityInteractive.RequestBuy(data.GetItemData ()[ID - 8].productID);
		}else
		{
			PlayerInfoData pData = GameManager.msPlayerData.GetPlayerInfo();
			// Every exchange needs dwIsBound == 1. IDs above 20 pass this check and then match no
			// case.
			if(pData.dwIsBound != 1)
			{
				GameManager.sGameFunctionMgr.Show("您尚未绑定手机，请绑定后兑换", MessageBox.DialogType.OK );
				return ;
			}

			switch(ID)
			{
			case 16:
				// Phone-credit thresholds are 40 vouchers per yuan: 400 for 10, 1200 for 30, 2000
				// for 50 and 4000 for 100.
				if(pData.dwGoldMoney >= 400)
					SubmitStore(0,"兑换10元话费");
				else
					GameManager.sGameFunctionMgr.Show("您的奖券不足，不能兑换", MessageBox.DialogType.OK );
				break;
			case 17:
				if(pData.dwGoldMoney >= 1200)
					SubmitStore(1,"兑换30元话费");
				else
					GameManager.sGameFunctionMgr.Show("您的奖券不足，不能兑换", MessageBox.DialogType.OK );
				break;
			case 18:
				if(pData.dwGoldMoney >= 2000)
					SubmitStore(2,"兑换50元话费");
				else
					GameManager.sGameFunctionMgr.Show("您的奖券不足，不能兑换", MessageBox.DialogType.OK );
				break;
			case 19:
				if(pData.dwGoldMoney >= 4000)
					SubmitStore(3,"兑换100元话费");
				else
					GameManager.sGameFunctionMgr.Show("您的奖券不足，不能兑换", MessageBox.DialogType.OK );
				break;
			case 20:
				if(pData.dwGoldMoney >= 200000)
					SubmitStore(4,"兑换手机奖品");
				else
					GameManager.sGameFunctionMgr.Show("您的奖券不足，不能兑换", MessageBox.DialogType.OK );
				break;
			}
		}
	}

	/// <summary>
	/// Reuses the feedback message. mGold carries the chosen reward slot 0–4, not a price, and
	/// content carries the readable request.
	/// </summary>
	void SubmitStore(int gold,string content)
	{
		MSG_CLIENT2CENTER_FADEBACK Msg;
		Msg.mId = (uint)MSG_ENUM.CLIENT2CENTER_FADEBACK;
		Msg.mAccId = Net.msInstance.GetAccID();
		Msg.strTitile = "Reward";
		Msg.strContent = content;
		Msg.mGold = gold;
		byte[] pBuff = Msg.ToBytes();
		Net.msInstance.SendMessage(pBuff, pBuff.Length);

		GameManager.sGameFunctionMgr.ShowProcess(string.Empty);
	}
}
