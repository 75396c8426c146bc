/*
 * Item store panel whose UpdateUI receives ItemData entries and changes nothing.
 */
using UnityEngine;

public class StoreProp : MonoBehaviour 
{
	public void UpdateUI(ItemData[] datas)
	{
	}
}
