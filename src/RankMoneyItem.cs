/*
 * Fills one ranking row from a zero-based rank, a coin amount and a name.
 */
using UnityEngine;

public class RankMoneyItem : MonoBehaviour 
{
    public UILabel              mRank;
    public UILabel              mMoney;
    public UILabel              mName;
    public UISprite             mRankImage;

    public void UpdateUI(int rank, uint money, string name)
    {
        // rank arrives zero-based; after the increment, 0 becomes first place.
        rank += 1;
        // Places 1 to 3 hide the text and show the Rank_1 to Rank_3 sprite; other places hide the
        // sprite instead.
        if (rank <= 3)
        {
            mRank.gameObject.SetActive(false);
            mRankImage.spriteName = "Rank_" + rank.ToString();
        }
        else
        {
            // A place beyond 1000 shows fixed unranked text instead of a number.
            if (rank > 1000)
            {
                mRank.text = "未入榜";
            }
            else
            {
                mRank.text = "第" + rank.ToString() + "名";
            }
            mRankImage.gameObject.SetActive(false);
        }
        // Amounts above 10000 are shown in ten-thousands with one decimal; 123456 gives 12.3万.
        if (money > 10000)
        {
            float fMoney = money;
            fMoney /= 10000;
            mMoney.text = "金币：" + fMoney.ToString("F1") + "万";
        }
        else
        {
            mMoney.text = "金币：" + money.ToString();
        }
        mName.text = name;
    }
}
