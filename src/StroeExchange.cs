/*
 * Exchange panel whose UpdateUI receives RewardData entries and changes nothing.
 */
using UnityEngine;

public class StroeExchange : MonoBehaviour 
{
	
	public void UpdateUI(RewardData[] datas)
	{
	}
}
