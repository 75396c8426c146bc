using UnityEngine;

/// <summary>
/// 座位上的倒计时, counting down by the second; stays at 0 until hidden.
/// </summary>
public class TableClockUI : MonoBehaviour
{
	public UILabel mTimeLabel;

	private float mTime = 0f;

	public void Show(int seconds)
	{
		mTime = seconds;
		gameObject.SetActive(true);
		mTimeLabel.text = seconds.ToString();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		mTime -= Time.deltaTime;
		if (mTime < 0f)
		{
			mTime = 0f;
		}
		mTimeLabel.text = ((int)System.Math.Ceiling(mTime)).ToString();
	}
}

/// <summary>
/// 表情: shows sprite "face" + index for 2 seconds.
/// </summary>
public class FaceAnimation : MonoBehaviour
{
	public UISprite mFaceSprite;

	private float mTime = 0f;

	public void Play(int index)
	{
		mFaceSprite.spriteName = "face" + index.ToString();
		mTime = 2f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		mTime -= Time.deltaTime;
		if (mTime <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}

/// <summary>
/// 聊天气泡: shows the text for 3 seconds.
/// </summary>
public class ChatShowUI : MonoBehaviour
{
	public UILabel mTextLabel;

	private float mTime = 0f;

	public void SetText(string text)
	{
		mTextLabel.text = text;
		mTime = 3f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		mTime -= Time.deltaTime;
		if (mTime <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}

/// <summary>
/// 牌桌聊天面板. Button ids: 0-5 fixed phrases, 6 send the input text, 7 broadcast it (喇叭),
/// 8 close, 100 + n face n. Sending closes the panel.
/// </summary>
public class ChatPanel : MonoBehaviour
{
	public UIInput mInput;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnWidgetClick(int ID)
	{
		if (ID >= 0 && ID <= 5)
		{
			GameManager.MainPlayer.Chat(0, (uint)ID);
			Hide();
		}
		else if (ID == 6 || ID == 7)
		{
			string text = mInput.value;
			// 空的内容不发
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			if (ID == 6)
			{
				GameManager.MainPlayer.TextChat(text);
			}
			else
			{
				GameManager.MainPlayer.GlobleChat(text);
			}
			mInput.value = string.Empty;
			Hide();
		}
		else if (ID == 8)
		{
			Hide();
		}
		else if (ID >= 100)
		{
			GameManager.MainPlayer.Chat(1, (uint)(ID - 100));
			Hide();
		}
	}
}
