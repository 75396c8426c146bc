/*
 * Fills one result row from a PlayerHuData with a name, money, reputation and an outcome label.
 */
using UnityEngine;

public class PlayerHuInfo : MonoBehaviour 
{
	public UILabel Name;
	public UILabel Money;
	public UILabel Reputation;
	public UILabel Info;

	/// <summary>
	/// Indexed by mHuType, so values 0 to 6 are valid; 2 and 3 share a label, as do 4 and 5.
	/// </summary>
	private string[] TypeString = new string[] {"赢", "自摸", "放冲", "放冲", "输", "输", "黄牌"};
	
	public void SetData(PlayerHuData playerData)
	{
		Player player = GameManager.PlayerMgr[playerData.mPlayerID];

		// If the player lookup returns null, a generic name is shown.
		if (player == null)
		{
			Name.text = "玩家";
		}
		else
		{
			Name.text = player.PlayerName;
		}

		Money.text = playerData.mMoney.ToString();
		Reputation.text = playerData.Reputation.ToString();
		Info.text = TypeString[(int)playerData.mHuType];
	}

	public void Clear()
	{
		Name.text = string.Empty;
		Money.text = string.Empty;
		Reputation.text = string.Empty;
		Info.text = string.Empty;
	}
}
