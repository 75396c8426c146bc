/*
 * Shows a running clock on a UILabel: Start asks the server for the time, and each frame Update
 * advances the static time by the frame delta and prints it.
 */
using System;
using UnityEngine;
using NetWork;

public class BeiJingTime : MonoBehaviour
{
	/// <summary>
	/// Static, so every active instance adds its own frame delta to this one shared value.
	/// </summary>
	public static DateTime time;
	private UILabel label;

	void Start () {
		GetServerTime();
		label = gameObject.GetComponent<UILabel>();
	}

	void Update () {
		time = time.AddSeconds(Time.deltaTime);
		label.text = time.ToString("HH:mm:ss");
	}

	public static void GetServerTime()
	{
		MSG_CENTER2CLIENT_GetTime retMsg;
		retMsg = new MSG_CENTER2CLIENT_GetTime();

		retMsg.mId = (uint)MessageIDs.MSG_LOGIN2CLIENT_GETTIME;
		retMsg.mAccId = Net.msInstance.GetAccID();

		int len = 0;
		byte[] buffer = NetWork.StructConvert.StructToBytes(retMsg, out len);
		Net.msInstance.SendMessage(buffer, len);
	}
}
