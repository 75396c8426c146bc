/*
 * One row of the mail list: UpdateUI shows the title, the sender and an unread marker, and clicks
 * on its buttons reach OnClickResponse to delete or open the mail by mailId.
 */
using UnityEngine;
public class FriendEmailItem : LibClickResponseWidget
{

    public ClickEnableWidget[] m_Buttons;

    public UILabel mTitle;
    public UILabel mPlayer;
    public GameObject mIcon;
    MessageInfo mInfo;
    FriendEmailDetail mEmailDetail;
    void Start()
    {
        for (int i = 0; i < m_Buttons.Length; ++i)
        {
            m_Buttons[i].eventReceiver = gameObject;
            m_Buttons[i].functionName = "OnClickResponse";//父类提供的一个能响应按键的函数接口
        }
    }
    public void SetFriendDetailDialog(FriendEmailDetail detail)
    {
        mEmailDetail = detail;
    }
    public void OnClickResponse(int ID)
    {

        switch (ID)
        {
            case 0://删除
                GameManager.Friend.DelMessage(mInfo.mailId);
                break;
            case 1://查看
                // The detail dialog opens before ViewMessage is called with the mail's id.
                mEmailDetail.Show(mInfo);
                GameManager.Friend.ViewMessage(mInfo.mailId);
                break;
            default:
                break;
        }
    }

    public void UpdateUI(MessageInfo info)
    {
        mInfo = info;
        mTitle.text = mInfo.title;
        // Sender id 100001 is shown as system mail instead of an id and name.
        if (mInfo.plyaerid.ToString() == "100001")
        {
            mPlayer.text = "系统邮件";
        }
        else
        {
            mPlayer.text = "ID: " + mInfo.plyaerid.ToString() + "-名字:" + mInfo.playerName;
        }
        // mIsread 0 shows mIcon as the unread marker; any other value hides it.
        if (info.mIsread == 0)
        {
            mIcon.SetActive(true);
        }
        else
        {
            mIcon.SetActive(false);
        }
    }

}
