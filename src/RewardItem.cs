/*
 * Shows one reward task, either in a compact layout with two labels or in a wide layout with one,
 * depending on mIsSmallItem. SetData picks the layout, then branches on the reward type and on its
 * state. RS_SYSTEM shows the second button with the current count, RS_MAYGET shows the first
 * button, and any other state hides the item. Time rewards are stored in seconds and shown in
 * whole minutes.
 */
using UnityEngine;
using System;

public class RewardItem : MonoBehaviour 
{
    public UILabel              mLabel;
    public UILabel              mLabel1;
    /// <summary>
    /// Index 0 is shown for RS_MAYGET and index 1 for RS_SYSTEM; both entries must be set.
    /// </summary>
    public GameObject[]         mButton;
    /// <summary>
    /// Selects the compact layout, which splits the reward and the progress across mLabel and
    /// mLabel1.
    /// </summary>
    public bool                 mIsSmallItem;

     
    public void SetData(GameRewardData.RewardType type, GameRewardData.RewardInfo info)
    {
        // The item is activated first so that one hidden by an earlier call can reappear; the
        // branches below may hide it again.
        gameObject.SetActive(true);
        if (mIsSmallItem)
        {
            //小界面
            switch (type)
            {
                case GameRewardData.RewardType.RT_TIME:
                    // RS_SYSTEM shows the current progress against the target, together with the
                    // second button.
                    if (info.mState == GameRewardData.RewardState.RS_SYSTEM)
                    {
                        mButton[0].SetActive(false);
                        mButton[1].SetActive(true);
                        // Seconds become whole minutes through integer division, so 1830 seconds
                        // shows as 30.
                        UInt32 currentMin = info.mCurrentNum / 60;
                        UInt32 destMin = info.mDestNum / 60;
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币";
                        mLabel1.text = currentMin.ToString() + "/" + destMin.ToString() + "分钟";
                        
                    }
                    else if (info.mState == GameRewardData.RewardState.RS_MAYGET)
                    {
                        mButton[0].SetActive(true);
                        mButton[1].SetActive(false);
                        UInt32 destMin = info.mDestNum / 60;
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币";
                        // In the compact layout a claimable reward shows the target on both sides,
                        // such as 30/30, whatever the current count is.
                        mLabel1.text = destMin.ToString() + "/" + destMin.ToString() + "分钟";
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case GameRewardData.RewardType.RT_WIN:
                    if (info.mState == GameRewardData.RewardState.RS_SYSTEM)
                    {
                        mButton[0].SetActive(false);
                        mButton[1].SetActive(true);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币";
                        // Counts for win and total rewards are shown as stored, with no
                        // conversion.
                        mLabel1.text = info.mCurrentNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                        
                    }
                    else if (info.mState == GameRewardData.RewardState.RS_MAYGET)
                    {
                        mButton[0].SetActive(true);
                        mButton[1].SetActive(false);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币";
                        mLabel1.text = info.mDestNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case GameRewardData.RewardType.RT_TOTAL:
                    if (info.mState == GameRewardData.RewardState.RS_SYSTEM)
                    {
                        mButton[0].SetActive(false);
                        mButton[1].SetActive(true);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币";
                        mLabel1.text = info.mCurrentNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                        
                    }
                    else if (info.mState == GameRewardData.RewardState.RS_MAYGET)
                    {
                        mButton[0].SetActive(true);
                        mButton[1].SetActive(false);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币";
                        mLabel1.text = info.mDestNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                // Any other type leaves the item active with its previous text.
                default:
                    break;
            }
        }
        else
        {
            //大界面
            switch (type)
            {
                // The wide layout joins the reward and the progress into mLabel alone, separated
                // by a dash; mLabel1 is left untouched.
                case GameRewardData.RewardType.RT_TIME:
                    if (info.mState == GameRewardData.RewardState.RS_SYSTEM)
                    {
                        mButton[0].SetActive(false);
                        mButton[1].SetActive(true);
                        UInt32 currentMin = info.mCurrentNum / 60;
                        UInt32 destMin = info.mDestNum / 60;
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币" + " - "
                            + "累计游戏时间(" + currentMin.ToString() + "/" + destMin.ToString() + "分钟" + ")";
                    }
                    else if (info.mState == GameRewardData.RewardState.RS_MAYGET)
                    {
                        mButton[0].SetActive(true);
                        mButton[1].SetActive(false);
                        // Unlike the compact layout, the wide layout shows the real current time
                        // for a claimable time reward, while its win and total branches below show
                        // the target twice.
                        UInt32 currentMin = info.mCurrentNum / 60;
                        UInt32 destMin = info.mDestNum / 60;
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币" + " - "
                            + "累计游戏时间(" + currentMin.ToString() + "/" + destMin.ToString() + "分钟" + ")";
                    }
                    else
                    {
                        // Any state other than the two handled ones hides the whole item.
                        gameObject.SetActive(false);
                    }
                    break;
                case GameRewardData.RewardType.RT_WIN:
                    if (info.mState == GameRewardData.RewardState.RS_SYSTEM)
                    {
                        mButton[0].SetActive(false);
                        mButton[1].SetActive(true);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币" + " - "
                            + "获胜" + info.mCurrentNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                    }
                    else if (info.mState == GameRewardData.RewardState.RS_MAYGET)
                    {
                        mButton[0].SetActive(true);
                        mButton[1].SetActive(false);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币" + " - "
                            + "获胜" + info.mDestNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case GameRewardData.RewardType.RT_TOTAL:
                    if (info.mState == GameRewardData.RewardState.RS_SYSTEM)
                    {
                        mButton[0].SetActive(false);
                        mButton[1].SetActive(true);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币" + " - "
                            + "进行游戏" + info.mCurrentNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                    }
                    else if (info.mState == GameRewardData.RewardState.RS_MAYGET)
                    {
                        mButton[0].SetActive(true);
                        mButton[1].SetActive(false);
                        mLabel.text = "获得" + info.mMoney.ToString() + "金币" + " - "
                            + "进行游戏" + info.mDestNum.ToString() + "/" + info.mDestNum.ToString() + "局";
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }

        }
    }

}
