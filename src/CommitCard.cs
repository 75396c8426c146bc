/*
 * Collects a card number and a password, refuses either when empty, then hands both to
 * GameManager.msPlayerData.CommitInviteCode and closes.
 */
using UnityEngine;

public class CommitCard : MonoBehaviour {


    public UIInput mCode ;
    public UIInput mPassword ;
    public void OnCommit()
    { 
        if (mCode.value == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("卡号不能为空", MessageBox.DialogType.OK,null,null);
            return;
        }
        if (mPassword.value == string.Empty)
        { 
            GameManager.sGameFunctionMgr.Show("密码不能为空", MessageBox.DialogType.OK, null, null);
            return;
        }
        // The notice is shown before the data is committed, so it appears whatever the outcome.
        GameManager.sGameFunctionMgr.Show("信息已提交，验证成功后，系统将直接发放奖励", MessageBox.DialogType.OK, null, null);
        GameManager.msPlayerData.CommitInviteCode(mCode.value, mPassword.value);
        OnHide();
    }
    public void OnHide()
    {
        // Both fields are cleared on every close, including after a commit.
        mCode.value = string.Empty;
        mPassword.value = string.Empty;
        gameObject.SetActive(false);
    }
     
}
