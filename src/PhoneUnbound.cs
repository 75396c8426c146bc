/*
 * Drives a panel that unlinks a phone number, in the same steps as the binding panel but with
 * bound id 1 on both messages. It validates the number, requests a verification code, and later
 * submits the number with the typed code. OnEnable registers it through SetUnBoundUI and resets
 * it, and OnDisable clears that registration. A code request starts a 60-second countdown in
 * Update, during which the resend label is grey and its collider is off.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class PhoneUnbound : MonoBehaviour
{
    public UIInput mPhoneNum;
    public UIInput mIdentify;

    public UILabel mIdentifylabel;
    /// <summary>
    /// Guards OnIdentify against resends and gates the countdown in Update.
    /// </summary>
    private bool mIsGetIdentify;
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
            GameManager.msPlayerData.SetUnBoundUI(this);            
        }
        // Clears inputs and countdown state on every activation, after registering.
        Reset();
    }

    void OnDisable()
    {
        if(GameManager.msPlayerData != null)
        {
            GameManager.msPlayerData.SetUnBoundUI(null);
        }
    }

    public void OnIdentify()
    {
        if (mIsGetIdentify)
            return;
        //获取验证码
        string phonenum = mPhoneNum.value;
        // Exactly 11 characters are required before the digit check runs.
        if (phonenum.Length != 11)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号",MessageBox.DialogType.OK,null,null);
            return;
        }
        Regex regex = new Regex("[0-9]+");
        Match match = regex.Match(phonenum);
        // Equal lengths mean the first match of one or more digits spans the whole string, so any
        // non-digit character fails here.
        if (match.Length != phonenum.Length)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号", MessageBox.DialogType.OK, null, null);
            return;
        }
        MSG_CLIENT2CENTER_REQBOUND pack = new MSG_CLIENT2CENTER_REQBOUND();
        pack.mId = (ushort)ClientCenterNetMsg.MSGID_REQBOUND;
        pack.mACCID = Net.msInstance.GetAccID();
        pack.mPhonenum = mPhoneNum.value.ToString();
        // 1 marks this request as an unbinding one; the binding panel sends 0.
        pack.mBoundId = 1;        
        byte[] data = pack.ToBytes();
        Net.msInstance.SendMessage(data, data.Length);
        
        // Set after the send, so the countdown starts only for a request that went out.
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
        // OnBound does not require a prior code request; only the field must be non-empty.
        if (mIdentify.value == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("手机号或验证码不能为空", MessageBox.DialogType.OK, null, null);
            return;
        }
        MSG_CENTERANDCLIENT_BOUNDRESLT pack = new MSG_CENTERANDCLIENT_BOUNDRESLT();
        pack.mId = (ushort)ClientCenterNetMsg.MSGID_BOUNDRESLT;
        pack.mACCID = Net.msInstance.GetAccID();
        pack.mBoundId = 1;
        pack.mPhonenum = mPhoneNum.value.ToString();
        // A non-numeric code parses to 0 and is sent as 0.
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
            // Once time is up the button is restored; until then the label shows the remaining
            // seconds, rounded.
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
                mIdentifylabel.text = "重发" + Convert.ToInt32(waitTime - currenttime).ToString() + "s";
                mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
