/*
 * Rebuilds a ranking list under this object. Old rows are removed first, then one row is added for
 * the player and one for each entry in infos. Each row is filled through RankMoneyItem and laid
 * out by the attached UIGrid.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankMoneyGrid : MonoBehaviour 
{
    public GameObject           mMoneyRankItem;
    public void UpdateUI(List<LeaderBoardItemData> infos, int selfrank)
    {
        foreach (Transform child in transform) 
        {
            // Destroy is deferred until the end of the frame, so the old rows still exist while
            // the new ones are being added.
            Destroy(child.gameObject);
        }
        
        GameObject selfRow = (GameObject)GameObject.Instantiate(mMoneyRankItem);
        // The leading "0" sorts this row ahead of the "friendItem" rows when the grid sorts by
        // name; their numbers have three digits, so row 10 sorts after row 9.
        selfRow.name = "0selfItem";
        selfRow.transform.parent = transform;
        // Assigning transform.parent keeps the world scale, so the local scale is reset to 1 to
        // match the grid.
        selfRow.transform.localScale = new Vector3(1, 1, 1);
        // The player's row uses selfrank as its zero-based rank, with money and nickname from the
        // player data.
        selfRow.GetComponent<RankMoneyItem>().UpdateUI(selfrank, GameManager.msPlayerData.GetPlayerInfo().dwGameMoney, GameManager.msPlayerData.GetPlayerInfo().strNicName);
        // repositionNow asks the grid to lay out its children on its next update.
        gameObject.GetComponent<UIGrid>().repositionNow = true;
        for (int i = 0; i < infos.Count; ++i)
        {
            GameObject row = (GameObject)GameObject.Instantiate(mMoneyRankItem);
            row.name = "friendItem" + i.ToString("D3");
            row.transform.parent = transform;
            row.transform.localScale = new Vector3(1, 1, 1);
            // Friend rows pass their list index as the zero-based rank, so the displayed place
            // follows list order.
            row.GetComponent<RankMoneyItem>().UpdateUI(i, infos[i].num, infos[i].name);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
