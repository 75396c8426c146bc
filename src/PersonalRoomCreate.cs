using UnityEngine;

/// <summary>
/// The create form that PersonalRoomUI.mCreatNewRoom shows: the game type (三精 0 when neither toggle
/// is on, 五精 1, 双别杠 3, the types PersonalRoomItem names), the base and an optional password.
/// </summary>
public class PersonalRoomCreate : MonoBehaviour
{
	public UIToggle mFiveJing;
	public UIToggle mDoubleGang;
	public UIInput mBase;
	public UIInput mPassword;

	public void OnCreate()
	{
		uint type = 0;
		if (mFiveJing.value)
		{
			type = 1;
		}
		else if (mDoubleGang.value)
		{
			type = 3;
		}
		uint uBase = 0;
		uint.TryParse(mBase.value, out uBase);
		GameManager.msRoomData.ReqCreatePersonalTable(type, uBase, mPassword.value);
		gameObject.SetActive(false);
	}

	public void OnCancel()
	{
		gameObject.SetActive(false);
	}
}
