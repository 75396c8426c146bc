/*
 * One row of the pending friend-request list: UpdateUI stores the request and writes its id and
 * name into the labels on buttons 2 and 3, and button clicks route to OnClickResponse.
 */
using UnityEngine;

public class FriendAddItem : LibClickResponseWidget
{

    public ClickEnableWidget[] m_Buttons ;
    FriendItemDetailUI mFriendDetail;
    AddFriendInfo mInfo;
    void Start()
    { 
        for (int i = 0; i < m_Buttons.Length; ++i)
        {
            m_Buttons[i].eventReceiver = gameObject;
            m_Buttons[i].functionName = "OnClickResponse";//父类提供的一个能响应按键的函数接口
        }
    }
    public void SetFriendDetailDialog(FriendItemDetailUI detail)
    {
        mFriendDetail = detail;
    }
    /// <summary>
    /// 更新ui界面
    /// </summary>
    public void UpdateUI(AddFriendInfo info)
    {
        mInfo = info;
        // Buttons 2 and 3 double as the id and name labels, so m_Buttons needs at least four
        // entries.
        m_Buttons[2].GetComponent<UILabel>().text = info.PlayerId.ToString();
        m_Buttons[3].GetComponent<UILabel>().text = info.PlayerName;
    }
    public void OnClickResponse(int ID)
    {

        switch (ID)
        {
            case 0://删除
                // Code 3 is sent for a deleted request and code 2 for an accepted one.
                GameManager.Friend.AcceptFriren(mInfo, 3);
                break;
            case 1://接受
                {
                    FriendInfo info = new FriendInfo();
                    info.PlayerId = mInfo.PlayerId;
                    info.PlayerName = mInfo.PlayerName;
                    info.Playersex = mInfo.Playersex;
                    info.Title = mInfo.Title;
                    info.Winratio = mInfo.Winratio;
                    info.HeadIndex = mInfo.HeadIndex;
                    // The request is answered with code 2 only when AddToFriendList reports
                    // success; otherwise it is left as it is.
                    if (GameManager.Friend.AddToFriendList(info))
                    {
                        GameManager.Friend.AcceptFriren(mInfo, 2);
                    }
                }
                break;
            case 2:
            case 3://查看
                // mFriendDetail is set only through SetFriendDetailDialog, so that call must come
                // before a click here.
                mFriendDetail.Show(mInfo.PlayerId, mInfo.PlayerName, mInfo.Playersex, mInfo.Title, mInfo.Winratio, mInfo.HeadIndex); 
                print("3");
                break;
            default:
                break;
        }
    }
}
