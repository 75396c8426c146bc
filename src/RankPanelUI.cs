/*
 * Registers itself with GameManager.Leaderboard while enabled. On UpdateUI it hands the money
 * ranking list and the player's own rank to the grid.
 */
using UnityEngine;

public class RankPanelUI : MonoBehaviour 
{
    public RankMoneyGrid        mMoneyContainer;

    public void OnEnable()
    {
        if (GameManager.Leaderboard != null)
        {
            GameManager.Leaderboard.SetUI(this);
        }
    }

    public void OnDisable()
    {
        if (GameManager.Leaderboard != null)
        {
            GameManager.Leaderboard.SetUI(null);
        }
    }
    public void UpdateUI()
    {
        LeaderBoardData data = GameManager.Leaderboard;
        // Both lookups use the money ranking type; the list fills the friend rows and the self
        // rank fills the player's row.
        mMoneyContainer.UpdateUI(data.GetData((uint)LeaderBoardData.RankType.RT_MONEY), data.GetSelfLevel((int)LeaderBoardData.RankType.RT_MONEY));
    }
}
