/*
 * Password prompt for a locked personal room. Show clears the input, stores the room id and opens
 * the prompt. OnEnterRoom sends the id and typed password, then closes. OnCancel only closes.
 */
using UnityEngine;

public class PersonalPasswordInput : MonoBehaviour {
    public uint mRoomid;
    public UIInput mPassword;
    public void Show(uint id)
    {
        mPassword.value = string.Empty;
        mRoomid = id;
        gameObject.SetActive(true);
    }
    public void OnEnterRoom()
    {
        GameManager.msRoomData.ReqEnterPersonalTable(mRoomid, mPassword.value);
        gameObject.SetActive(false);
    }
    public void OnCancel()
    {
        gameObject.SetActive(false);
    }
	// Use this for initialization
	void Start () {	   

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
