/*
 * Shows notices and a seven-day login reward strip taken from GameManager.msSystemData. The panel
 * registers with SystemData while enabled and unregisters when disabled. UpdateUI sets the claim
 * buttons from IsMayGet, rebuilds the notice list and sets the day sprites. Click 0 closes the
 * panel; click 1 requests the daily reward and switches to the claimed button.
 */
using UnityEngine;
using System.Collections.Generic;
public class NotifyPanelUI : ClickResponseWidget
{
    public UITextList mNotifyLabel;
    public UISprite[] mRewardSprite;
    public GameObject[] mReceivbutton;
    // Use this for initialization
    void Awake()
    {

    }
    void OnEnable()
    {
        if (GameManager.msSystemData != null)
        {
            GameManager.msSystemData.SetNotifyUI(this);
        }
    }
    void OnDisable()
    {
        if (GameManager.msSystemData != null)
        {
            GameManager.msSystemData.SetNotifyUI(null);
        }
    }
    /// <summary>
    /// Returns without clearing if either the data or the label is null. Each notice adds its
    /// title, then numbered content lines, then a dashed line and a newline entry. A content line
    /// is its index from 1 prepended directly to the text, with no separator.
    /// </summary>
    void ResetNotifyLable(List<SystemData.NotifyData> notifyData)
    {
        if (null == notifyData || null == mNotifyLabel)
        {
            return;
        }
        mNotifyLabel.Clear();
        for (int j = 0; j < notifyData.Count; j++)
        {
            mNotifyLabel.Add(notifyData[j].strTitle);
            for (int k = 0; k < notifyData[j].ContentCount; k++)
            {
                mNotifyLabel.Add((k + 1).ToString() + notifyData[j].strContent[k]);
            }
            mNotifyLabel.Add("----------------------------");
            mNotifyLabel.Add("\n");
        }
    }
    /// <summary>
    /// numDay is one-based and is turned into an index. For example, numDay = 3 with isMayget true
    /// gives sprites 0 and 1 "receive_0", sprite 2 "receive_1", and sprites 3 to 6 "receive_2".
    /// numDay = 0 gives index -1, so all seven sprites get "receive_2".
    /// </summary>
    void ResetSprite(int numDay, int numMoney,bool isMayget)
    {
        numDay--;
        for (int i = 0; i < 7; i++)
        {
            if (i < numDay)
            {
                mRewardSprite[i].spriteName = "Notice_bg_receive_0";
            }
            else
            {
                if (i == numDay)
                {
                    if (isMayget)
                    {
                        mRewardSprite[i].spriteName = "Notice_bg_receive_1";
                    }
                    else
                    {
                         mRewardSprite[i].spriteName = "Notice_bg_receive_0";
                    }
                   
                }
                else
                {
                    mRewardSprite[i].spriteName = "Notice_bg_receive_2";
                }
            }
        }
    }
    public override void OnWidgetClick(int ID)
    {
        switch (ID)
        {
            case 0:
                gameObject.SetActive(false);
                break;
            case 1:
                // The claim buttons switch right after the request is sent, without waiting for a
                // reply.
                GameManager.RewardData.ReqReward(GameRewardData.RewardType.RT_DAY);
                 mReceivbutton[0].SetActive(false);
                 mReceivbutton[1].SetActive(true);
                break;
            default:
                break;

        }
    }
    public void UpdateUI()
    {
        SystemData notifySysData = GameManager.msSystemData;
        // mReceivbutton[0] is the claim button shown while a reward can be taken; mReceivbutton[1]
        // is shown otherwise.
        if (notifySysData.IsMayGet())
        {
            mReceivbutton[0].SetActive(true);
            mReceivbutton[1].SetActive(false);          
        }
        else
        {
            mReceivbutton[0].SetActive(false);
            mReceivbutton[1].SetActive(true);   
        }
        ResetNotifyLable(notifySysData.GetNotifyData());
        ResetSprite(notifySysData.GetLoginDay(), notifySysData.GetLoginMoney(), notifySysData.IsMayGet());
    }

}
