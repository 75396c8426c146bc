/*
 * Collects a contact entry for a reward: Show stores the reward's gold and title and opens the
 * panel, and OnSubmit sends them as a feedback message titled "Reward".
 */
using UnityEngine;

public class RewardCommitUI : MonoBehaviour
{
    public UIInput mEmail;
    public UILabel mTitle;
    uint mId;
    string mRewardTitle;
    int mGold;

    public void Show(int gold,string title)
    {
        mRewardTitle = title;
        mGold = gold;
        mTitle.text = title;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnSubmit()
    {
        // Only an empty field is rejected; its content is not checked.
        if (mEmail.value == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("手机号不能为空", MessageBox.DialogType.OK, null, null);
            return;
        }
        MSG_CLIENT2CENTER_FADEBACK msg;
        msg.mId = (ushort)ClientCenterNetMsg.MSGID_FEEDBACK;
        msg.mAccId = Net.msInstance.GetAccID();
        msg.strTitile = "Reward";        
        // Joined with no separator, e.g. title "A" and entry "123" give "A123".
        msg.strContent = mRewardTitle+mEmail.value;
        msg.mGold = mGold;
        byte[] data = msg.ToBytes();
        Net.msInstance.SendMessage(data, data.Length);
        GameManager.sGameFunctionMgr.ShowProcess(string.Empty);
    }
}
