/*
 * Drives a phone-verification form: mInput[0] holds the phone number, [1] the code, and [2] and
 * [3] the new password twice. OnIdentify checks the number, sends a bind request and starts a
 * 60-second cooldown that Update draws on mIdentifylabel. OnReset then checks all four fields and
 * sends the password update. While enabled, the component is registered with
 * GameManager.msPlayerData, and every enable wipes the fields and the cooldown through Reset.
 */
using UnityEngine;

public class CodeManage : MonoBehaviour {

	public UIInput[]		mInput;
	public UILabel			mIdentifylabel;
	/// <summary>
	/// True only while the resend cooldown runs; it blocks OnIdentify and drives the countdown in
	/// Update.
	/// </summary>
	private bool			mIsGetIdentify;
	private bool			mHasIdentify;//已请求验证码，倒计时结束后仍可重置
	private float currenttime;

	public int				mLevel;//用于区分是未登陆重置密码还是登陆后重置密码
	private float waitTime = 60f;
    /// <summary>
    /// Restores the form to its first state: clears every input, re-enables the button under
    /// mIdentifylabel and stops the cooldown.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < mInput.Length; ++i)
        {
            mInput[i].value = string.Empty;
        }
        // Colour (90, 30, 0) out of 255 marks the button as usable; Update sets the same colour
        // when the cooldown ends.
        float red = 90;
		red /= 255;
		float green = 30;
		green /= 255;
		mIdentifylabel.color = new Color(red,green,0);
		mIdentifylabel.parent.GetComponent<BoxCollider>().enabled =  true;
		mIdentifylabel.text = "获取验证";
		mIsGetIdentify = false;
		mHasIdentify = false;
		waitTime = 60;
		currenttime = 0;
    }
	void OnEnable()
	{

		if (GameManager.msPlayerData != null)
		{
            GameManager.msPlayerData.SetCodeManageUI(this);
		}
        Reset();
	}
	void OnDisable()
	{
		if (GameManager.msPlayerData != null)
		{
            GameManager.msPlayerData.SetCodeManageUI(null);
		}
	}

	public void OnIdentify()
	{
		if (mIsGetIdentify)
		{//为倒计时，还没结束
			return;
		}

		//进行判断
		string phoneNum = mInput[0].value;

        if (phoneNum.Length != 11)
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号", MessageBox.DialogType.OK,null,null);
            return; 
        }
        // Match returns the leftmost run of digits, so it is as long as the input only if every
        // character is a digit: for "138a5678901" the match is "138", length 3, not 11.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[0-9]+");
        System.Text.RegularExpressions.Match match = regex.Match(phoneNum);
        if (match.Length != phoneNum.Length)//不是数字
        {
            GameManager.sGameFunctionMgr.Show("请输入正确的手机号", MessageBox.DialogType.OK, null, null);
            return;
        }

		MSG_CLIENT2CENTER_REQBOUND msg;
		msg = new MSG_CLIENT2CENTER_REQBOUND();
        msg.mId = (uint)MSG_ENUM.CLIENT2CENTER_REQBOUND;
        if (mLevel == 0)
        {
            msg.mACCID = 0;
        }
        else
        {
            msg.mACCID = Net.msInstance.GetAccID();
        }
        
        msg.mPhonenum = mInput[0].value.ToString();
        msg.mBoundId = 2;
        byte[] sendBuf = msg.ToBytes();
        Net.msInstance.SendMessage(sendBuf, sendBuf.Length);

        // Setting both flags after sending starts the cooldown and lets OnReset go ahead.
        mIsGetIdentify = true;
        mHasIdentify = true;
        currenttime = 0;
	}
	public void OnReset()
	{
		if (!mHasIdentify)
		{//没有未请求验证码，但是用户只门输入了验证信息，弹出提示框
			GameManager.sGameFunctionMgr.Show("请先获取验证码", MessageBox.DialogType.OK,null,null);
			return ;
		}
		if (mInput[0].value == string.Empty || mInput[1].value == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("手机号或验证码不能为空", MessageBox.DialogType.OK,null,null);
			return ;
		}
		
		// Only the length of the new password is checked here, so any three characters pass.
		if (mInput[2].value.Length  < 3)
		{
			GameManager.sGameFunctionMgr.Show("请输入三位以上的密码", MessageBox.DialogType.OK,null,null);
			return ;
		}
		if (mInput[2].value != mInput[3].value)
		{
			GameManager.sGameFunctionMgr.Show("两次输入的密码不同", MessageBox.DialogType.OK,null,null);
			return ;
		}

		MSG_CLIENT2CENTER_UPDATEPASSROD msg ;
		msg = new MSG_CLIENT2CENTER_UPDATEPASSROD();
        msg.mId = (uint)MSG_ENUM.CLIENT2CENTER_UPDATEPASSROD;
        if (mLevel == 0)
        {
            msg.mACCID = 0;
        }
        else
        {
            msg.mACCID = Net.msInstance.GetAccID();
        }
		msg.mPhonenum = mInput [0].value;
		// A code that is not a UInt32 goes as 0, which the server refuses as a wrong code.
		uint.TryParse(mInput[1].value, out msg.mBoundstr);
		msg.passWord = mInput[2].value;
		byte[] sendBuf = msg.ToBytes ();
		Net.msInstance.SendMessage (sendBuf, sendBuf.Length);

        // Opens the progress indicator with an empty text once the update has been sent.
        GameManager.sGameFunctionMgr.ShowProcess(string.Empty);
	}
	public void OnHide()
	{
		gameObject.SetActive(false);
	}
    // Update is called once per frame
void Update () {
	if (mIsGetIdentify)
	{
		currenttime += Time.deltaTime;
		if (currenttime >= 60)
		{
			float red = 90;
			red /= 255;
			float green = 30;
			green /= 255;
			mIdentifylabel.color = new Color(red,green,0);
			mIdentifylabel.text = "获取验证";
			mIsGetIdentify = false;
			mIdentifylabel.parent.GetComponent<BoxCollider>().enabled =  true;
		}
		else
		{
			float grey = 150;
			grey /= 255;
			mIdentifylabel.color = new Color(grey,grey,grey);
			
			// Convert.ToInt32 rounds the remaining seconds to the nearest whole number: at
			// currenttime 0.4 the value 59.6 becomes 60, giving "重发60s". The collider stays off
			// until the count reaches 60.
			mIdentifylabel.text = "重发" + System.Convert.ToInt32(waitTime - currenttime).ToString() + "s";
			mIdentifylabel.parent.GetComponent<BoxCollider>().enabled =  false;
		}
		
	}
	
}
}
