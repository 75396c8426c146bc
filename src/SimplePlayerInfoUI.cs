/*
 * Compact player card that registers with GameManager.msPlayerData while enabled. UpdateUI reads
 * the current player info and fills the name, the money amount and the head sprite.
 */
using UnityEngine;

public class SimplePlayerInfoUI : MonoBehaviour 
{
	public UILabel mNameLabel;
	public UILabel mMoneyLabel;
	public UISprite mHeadSprite;
	
	void OnEnable()
	{
		if(GameManager.msPlayerData != null)
		{
			GameManager.msPlayerData.SetSimpleUI(this);
		}
	}
	
	void OnDisable()
	{
		if(GameManager.msPlayerData != null)
		{
			GameManager.msPlayerData.SetSimpleUI(null);
		}
	}
	
	public void UpdateUI()
	{
		if(GameManager.msPlayerData == null)
		{
			return;
		}
		
		PlayerInfoData data = GameManager.msPlayerData.GetPlayerInfo();
		mNameLabel.text = data.strNicName;
		
		float money = data.dwGameMoney;

		// Amounts above 10000 are shown in 万 with one decimal: 123456 becomes "12.3万". Exactly
		// 10000 still prints as "10000".
		if(data.dwGameMoney > 10000)
		{
			money = money /10000;
			mMoneyLabel.text = money.ToString("F1") + "万";
		}else
		{
			mMoneyLabel.text = data.dwGameMoney.ToString();
		}

		// Joins "LH", the sex value and the 1-based head index: sex 1 with head index 0 gives
		// "LH11".
		mHeadSprite.spriteName = "LH"+data.dwSex.ToString() + (data.dwHeadIndex+1).ToString();
	}
}
