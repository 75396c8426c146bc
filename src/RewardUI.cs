/*
 * Keeps the reward items in step with GameManager.RewardData and registers itself there while
 * enabled. UpdateUI refreshes either every slot or a single slot for one reward type, then updates
 * the reward icon.
 */
using UnityEngine;

public class RewardUI : MonoBehaviour 
{
    /// <summary>
    /// Slot i is treated as reward type i, so the array order must match the RewardType values.
    /// </summary>
    public RewardItem[]             mRewardItems;
    public GameObject               mRewardIcon;
    public GameObject               mSysterIcon;
    void Awake()
    {
    }

    void OnEnable()
    {
        if (GameManager.RewardData != null) 
        {
            GameManager.RewardData.SetUI(this);
        }
    }

    void OnDisable()
    {
        if (GameManager.RewardData != null) 
        {
            GameManager.RewardData.SetUI(null);
        }
    }
    
    public void UpdateUI()
    {
        for(int i = 0; i < mRewardItems.Length; ++i)
        {
            // A target of exactly 10000000 hides the slot instead of filling it; the single-type
            // overload below uses the same rule.
            if (GameManager.RewardData.GetRewardInfo(i).mDestNum == 10000000)
            {
                mRewardItems[i].gameObject.SetActive(false);
            }
            else
            {
                mRewardItems[i].SetData((GameRewardData.RewardType)i, GameManager.RewardData.GetRewardInfo(i));
            }
        }
        // mRewardIcon is optional; when it is present, its visibility follows IsShowIcon after
        // every refresh.
        if (mRewardIcon != null)
        {
            mRewardIcon.SetActive(GameManager.RewardData.IsShowIcon());
        }
    }
    public void UpdateUI(GameRewardData.RewardType type, GameRewardData.RewardInfo info)
    {
        if (info.mDestNum == 10000000)
        {
            mRewardItems[(int)type].gameObject.SetActive(false);
        }
        else
        {
            mRewardItems[(int)type].SetData(type, info);
        }
        if (mRewardIcon != null)
        {
            mRewardIcon.SetActive(GameManager.RewardData.IsShowIcon());
        }
    }
        
    /// <summary>
    /// id is cast straight to a reward type, so button IDs must match the RewardType values.
    /// </summary>
    public void OnClickGetButton(int id)
    {
        GameManager.RewardData.ReqReward((GameRewardData.RewardType)id);
    }
}
