using UnityEngine;

/// <summary>
/// A panel whose buttons report their int id to OnWidgetClick.
/// </summary>
public class ClickResponseWidget : MonoBehaviour
{
	public virtual void OnWidgetClick(int ID)
	{
	}
}

/// <summary>
/// A panel or row that also takes the buttons' OnClickResponse(id) and hands it to OnWidgetClick.
/// </summary>
public class LibClickResponseWidget : ClickResponseWidget
{
	public void OnClickResponse(int ID)
	{
		OnWidgetClick(ID);
	}
}

/// <summary>
/// A button with an int id. A click sends functionName(mID) to eventReceiver, or, with no receiver
/// set, to the nearest object upwards that has that method.
/// </summary>
public class ClickEnableWidget : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnWidgetClick";
	public int mID;

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}

	void OnClick()
	{
		GameObject receiver = eventReceiver;
		for (Transform t = transform; receiver == null && t != null; t = t.parent)
		{
			foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
			{
				if (mb != this && mb.GetType().GetMethod(functionName) != null)
				{
					receiver = t.gameObject;
				}
			}
		}
		if (receiver != null)
		{
			receiver.SendMessage(functionName, mID);
		}
	}
}

/// <summary>
/// The button of a meld row: its id is the row's index and its label the meld's type.
/// </summary>
public class TongButton : ClickEnableWidget
{
	public UILabel mTypeLabel;

	private static string[] msTypeNames = new string[] {"对", "招", "同", "开反", "加反", "双同"};

	public void SetID(int id)
	{
		mID = id;
	}

	public void SetTongType()
	{
		mTypeLabel.text = string.Empty;
	}

	public void SetTongType(TongCardType type)
	{
		mTypeLabel.text = msTypeNames[(int)type];
	}
}
