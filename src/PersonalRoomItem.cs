/*
 * One row in the personal room list. UpdateUI fills the labels and lock state from a
 * PersonalRoomInfo. A click opens the shared password panel for locked rooms; for other rooms it
 * asks to enter with an empty password.
 */
using UnityEngine;

public class PersonalRoomItem : MonoBehaviour {
    public UILabel mRoomId;
    public UILabel mRoomType;
    public UILabel mRoomRatio;
    public UILabel mRoomPlayerNum;
    public bool mIslock = false;
    public GameObject mLock;
    public PersonalPasswordInput mPassword;
    public void SetPasswordPanel(PersonalPasswordInput passwordUI)
    {
        mPassword = passwordUI;
    }
    public void UpdateUI(RoomData.PersonalRoomInfo info)
    {
        mRoomId.text = info.roomID.ToString();
        // Only type codes 0, 1 and 3 get a room type name; any other code leaves the label blank.
        switch (System.Convert.ToInt32(info.uType))
        {
            case 0:
                mRoomType.text = "三精场";
                break;
            case 1:
                mRoomType.text = "五精场";
                break;
            case 3:
                mRoomType.text = "双别杠场";
                break;
            default:
                mRoomType.text = string.Empty;
                break;
        }

        // A base of 10000 is shown as "1万". Other values are shown as-is, for example 500 becomes
        // "500".
        if (info.uBaseUum == 10000)
        {
            mRoomRatio.text = "1万";
        }
        else
        {
            mRoomRatio.text = info.uBaseUum.ToString();
        }
        // The player count is shown against a fixed capacity of 3, for example 2 players gives
        // "2/3".
        mRoomPlayerNum.text = info.uPlayerNum.ToString() + "/3";
        if (info.isHavePasword == 0)
        {
            mIslock = false;
            mLock.SetActive(false);
        }
        else
        {
            mIslock = true;
            mLock.SetActive(true);
        }
    }
    /// <summary>
    /// The room id is parsed back from the label text, so it relies on UpdateUI having written the
    /// numeric id. Locked rooms also need SetPasswordPanel to have been called first.
    /// </summary>
    void OnClick()
    {
        if(mIslock)
        {
            mPassword.Show(System.Convert.ToUInt32(mRoomId.text));
        }
        else
        {
            GameManager.msRoomData.ReqEnterPersonalTable(System.Convert.ToUInt32(mRoomId.text), string.Empty);
        }
    }
}
