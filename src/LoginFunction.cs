/*
 * Login screen logic: Start checks the network state, and the login panel validates account and
 * password and calls Net.msInstance.Login. The register panel validates a new account and calls
 * Register, and a quick-register path registers in mode 0 without reading any input. Switching
 * between the login and register panels only toggles their active state.
 */
using UnityEngine;
/// <summary>
/// 这个脚本负责的内容是登录界面的功能
/// </summary>
public class LoginFunction : MonoBehaviour {
	public GameObject	mLoginPanel; //登录界面
	public GameObject	mRegisterPanel ;//注册界面
	//登陆模块
	public UIInput		mLoginAcount;
	public UIInput		mLoginCode;
	//注册模块
	public UIInput		mRegisterAcount;
	public UIInput		mRegisterCode;
	public UIInput		mRegisterCode2;
	public TweenAlpha	mSplashScreen;
    public GameObject   mCodeManage;

    void Start()
    {
        // The isfirst key is set to true each time this component starts.
        PlayerPrefs.SetString("isfirst", "true");
    
        int state = Net.msInstance.GetNetState();
        // State 1 starts a fresh connection; state 2 asks whether to log in again, with ReLoginIn
        // on OK and Hide on cancel; other states do nothing.
        if (state == 1)
        {
            Net.msInstance.Connect();
        }
        else if (state == 2)//网络中断，重连
        {
            if (GameManager.sGameFunctionMgr != null)
            {
                GameManager.sGameFunctionMgr.Show("与服务器失去链接，需要重新登录", MessageBox.DialogType.OKCANCEL, Net.msInstance.ReLoginIn, GameManager.sGameFunctionMgr.Hide);
            }
        }
    }
	public void OnLRegisterClick()
    {
        mLoginPanel.SetActive(false);
        mRegisterPanel.SetActive(true);
	}
	public void OnLLoginClick()
    {
        string acount = mLoginAcount.value;
        string pw = mLoginCode.value;

        if (acount == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("帐户名不能为空", MessageBox.DialogType.OK,null,null);
            return ;
        }
        if (pw == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("密码不能为空", MessageBox.DialogType.OK, null, null);
            return ;
        }
        // Mode 1 marks an account typed by the player; only empty fields are refused here, and any
        // length passes.
        Net.msInstance.SetAccountInfo(1, acount, pw);
        Net.msInstance.Login();
        print(acount + "登陆中");

	}

	public void OnRegisterOk ()
    {
        string acount = mRegisterAcount.value;
        string pw = mRegisterCode.value;
        string pw2 = mRegisterCode2.value;

        // Each Match finds the leftmost run: "ab_1" gives an alphanumeric match "ab" of length 2,
        // not 4, and is rejected, while "12345" passes that check but has an empty letter match.
        System.Text.RegularExpressions.Regex alnumRegex = new System.Text.RegularExpressions.Regex("[A-Za-z0-9]+");
        System.Text.RegularExpressions.Match alnumMatch = alnumRegex.Match(acount);
        System.Text.RegularExpressions.Regex letterRegex = new System.Text.RegularExpressions.Regex("[A-Za-z]+");
        System.Text.RegularExpressions.Match letterMatch = letterRegex.Match(acount);
        // The checks run in a fixed order, so only the first failing rule is reported.
        if (acount == null || acount == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("帐户名不能为空", MessageBox.DialogType.OK, null, null);
            return ;
        }
        else if (alnumMatch.Length != acount.Length)//含有字母数字以外的字符
        {
            GameManager.sGameFunctionMgr.Show("帐户名只能是字母或数字", MessageBox.DialogType.OK, null, null);
            return ;
        }
        else if (letterMatch.Length == 0)//不含英文字母
        {
            GameManager.sGameFunctionMgr.Show("帐户名必须含有字母", MessageBox.DialogType.OK, null, null);
            return ;
        }
        else if (acount.Length < 3 || acount.Length > 10)//帐户长度不规范
        {
            GameManager.sGameFunctionMgr.Show("帐户名长度不正确，请输入3-10位字符", MessageBox.DialogType.OK, null, null);
            return ;
        }
        // Password rules are checked only after the account passes: 3 to 10 characters, and equal
        // to the repeated entry.
        if (pw == null || pw == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("密码不能为空", MessageBox.DialogType.OK, null, null);
            return ;
        }
        else if (pw.Length < 3 || pw.Length > 10)
        {
            GameManager.sGameFunctionMgr.Show("密码长度不正确，请输入3-10位字符", MessageBox.DialogType.OK, null, null);
            return ;
        }
        else if (pw != pw2)
        {
            GameManager.sGameFunctionMgr.Show("两次输入的密码不一致，请重新输入", MessageBox.DialogType.OK, null, null);
            return ;
        }

        Net.msInstance.SetAccountInfo(1,acount,pw);
        Net.msInstance.Register();
        print(acount + "注册中.......");

	}
	public void OnRegisterCancel ()
    {
        mLoginPanel.SetActive(true);
        mRegisterPanel.SetActive(false);
	}

    public void ShowCode()
    {
        mCodeManage.SetActive(true);
    }
    public void OnQuikeRegister()
    {
        // Mode 0 with "auto" as both name and password is the quick-register path; no field is
        // read.
        Net.msInstance.SetAccountInfo(0, "auto", "auto");
        Net.msInstance.Register();
        print("一键注册注册中.......");
    }
}
