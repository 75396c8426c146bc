/*
 * One row of the friend list: UpdateUI stores the friend and shows the id and name on the labels
 * of buttons 2 and 3. OnClickResponse deletes the friend, opens the send panel addressed to them,
 * or shows their details.
 */
using UnityEngine;

public class FriendItem : LibClickResponseWidget
{

    public ClickEnableWidget[] m_Buttons;
    FriendItemDetailUI mFriendDetail;
    SendEmail   mSendemail;
    FriendInfo mInfo;
	void Start () {

        for (int i = 0; i < m_Buttons.Length; ++i)
        {
            m_Buttons[i].eventReceiver = gameObject;
            m_Buttons[i].functionName = "OnClickResponse";//父类提供的一个能响应按键的函数接口
        }
	}
    /// <summary>
    /// Both dialogs come from FriendGridUI and must be set before buttons 1 to 3 are clicked.
    /// </summary>
    public void SetFriendDetailDialog(FriendItemDetailUI detail,SendEmail email)
    {
        mSendemail = email;
        mFriendDetail = detail;
    }
    /// <summary>
    /// 更新ui界面
    /// </summary>
    public void UpdateUI(FriendInfo info)
    {
        mInfo = info;
        m_Buttons[2].GetComponent<UILabel>().text = info.PlayerId.ToString();
        m_Buttons[3].GetComponent<UILabel>().text = info.PlayerName;
    }
    public void OnClickResponse(int ID)
    {

        switch (ID)
        {
            case 0://删除
                GameManager.Friend.DelFriend(mInfo.PlayerId);
                break;
            case 1://发送给他
                // The send panel takes the friend's id as a string.
                mSendemail.Show(mInfo.PlayerId.ToString());
                
                break;
            case 2:
            case 3://查看
                mFriendDetail.Show(mInfo.PlayerId, mInfo.PlayerName, mInfo.Playersex, mInfo.Title, mInfo.Winratio, mInfo.HeadIndex);
                break;
            default:
                break;
        }
    }
}
