/*
 * Drives a panel that links a phone number. It checks the typed number, asks the server for a
 * verification code, then sends the number with the entered code; both messages carry bound id 0.
 * While enabled it is registered with GameManager.msPlayerData, and Reset clears the fields and
 * the resend button each time it opens. After a code request, Update counts down 60 seconds on the
 * resend label, greying it and disabling its collider until the time runs out.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class PhoneBound : MonoBehaviour
{
    public UIInput mPhoneNum;
    public UIInput mIdentify;

    public UILabel mIdentifylabel;
    /// <summary>
    /// True from a sent code request until the countdown ends; it blocks repeat requests and keeps
    /// Update counting.
    /// </summary>
    private bool mIsGetIdentify;
    /// <summary>
    /// Seconds since the last code request, compared against waitTime.
    /// </summary>
    private float currenttime = 0f;
    private float waitTime =60f;

    void Reset()
    {
        mPhoneNum.value = string.Empty;
        mIdentify.value = string.Empty;

         
        mIdentifylabel.color = new Color(90/255f,30/255f,0);
        mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = true;
        mIdentifylabel.text = "获取验证";
        mIsGetIdentify = false;
        waitTime = 60f;
        currenttime =0f;
    }

    void OnEnable()
    {
        if(GameManager.msPlayerData != null)
        {
            GameManager.msPlayerData.SetBoundUI(this);            
        }
        // Reset runs after registration, so every reopen starts with empty fields and the button
        // ready.
        Reset();
    }

    void OnDisable()
    {
        if(GameManager.msPlayerData != null)
        {
            GameManager.msPlayerData.SetBoundUI(null);
        }
    }

    public void OnIdentify()
    {
        if (mIsGetIdentify)
            return;
        //获取验证码
        string phonenum = mPhoneNum.value;
        // OnBound repeats these checks: the number must be exactly 11 characters, all digits.
        if (phonenum.Length != 11)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号",MessageBox.DialogType.OK,null,null);
            return;
        }
        Regex regex = new Regex("[0-9]+");
        Match match = regex.Match(phonenum);
        // The first digit run covers the whole string only if every character is a digit, e.g.
        // "138a0000000" matches "138", length 3 not 11, and is rejected.
        if (match.Length != phonenum.Length)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号", MessageBox.DialogType.OK, null, null);
            return;
        }
        MSG_CLIENT2CENTER_REQBOUND pack = new MSG_CLIENT2CENTER_REQBOUND();
        pack.mId = (ushort)ClientCenterNetMsg.MSGID_REQBOUND;
        pack.mACCID = Net.msInstance.GetAccID();
        pack.mPhonenum = mPhoneNum.value.ToString();
        pack.mBoundId = 0;                
        byte[] data = pack.ToBytes();
        Net.msInstance.SendMessage(data, data.Length);
        
        // Set only after sending, so a rejected number leaves the button usable.
        mIsGetIdentify = true;        
        currenttime = 0;        
    }

	public void OnBound ()
	{
		//绑定验证码
        string phonenum = mPhoneNum.value;
        if (phonenum.Length != 11)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号", MessageBox.DialogType.OK, null, null);
            return;
        }
        Regex regex = new Regex("[0-9]+");
        Match match = regex.Match(phonenum);
        if (match.Length != phonenum.Length)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号", MessageBox.DialogType.OK, null, null);
            return;
        }
        if (mIdentify.value == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("手机号或验证码不能为空", MessageBox.DialogType.OK, null, null);
            return;
        }
        MSG_CENTERANDCLIENT_BOUNDRESLT pack = new MSG_CENTERANDCLIENT_BOUNDRESLT();
        pack.mId = (ushort)ClientCenterNetMsg.MSGID_BOUNDRESLT;
        pack.mACCID = Net.msInstance.GetAccID();
        pack.mBoundId = 0;
        pack.mPhonenum = mPhoneNum.value.ToString();
        // A code that does not parse as an unsigned integer leaves mBoundStr at 0, and that value
        // is still sent.
        uint.TryParse(mIdentify.value, out pack.mBoundStr);        
        byte[] data = pack.ToBytes();
        Net.msInstance.SendMessage(data, data.Length);
        
        GameManager.sGameFunctionMgr.ShowProcess(string.Empty);
	}

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (mIsGetIdentify)
        {
            currenttime += Time.deltaTime;
            if (currenttime >= waitTime)
            {
                mIdentifylabel.color = new Color(90 / 255f, 30 / 255f, 0);                
                mIdentifylabel.text = "获取验证";
                mIsGetIdentify = false;
                mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                mIdentifylabel.color = new Color(150 / 255f, 150 / 255f, 150 / 255f);                
                // Convert.ToInt32 rounds to nearest, so with 59.6 s left the label reads 60s.
                mIdentifylabel.text = "重发" + Convert.ToInt32(waitTime - currenttime).ToString() + "s";
                mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
