/*
 * Money store panel whose UpdateUI receives MoneyData entries and changes nothing.
 */
using UnityEngine;

public class StorMoney : MonoBehaviour 
{
	public void UpdateUI(MoneyData[] datas)
	{
	}
}
