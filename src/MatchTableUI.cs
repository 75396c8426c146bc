/*
 * Shows the first match entry's number, its remaining minutes and its player count for one room
 * and table, and toggles a detail panel. The room data holds this component while it is enabled.
 */
using UnityEngine;

public class MatchTableUI : MonoBehaviour
{
	public UILabel[] mInfo;
	public GameObject mMatch;
	public GameObject Detail;

	private bool mIsShowDetail = false;

	void OnEnable()
	{
		if (GameManager.msRoomData != null) GameManager.msRoomData.SetMatchTableUI(this);
	}
	
	void OnDisable()
	{
		if (GameManager.msRoomData != null) GameManager.msRoomData.SetMatchTableUI(null);
	}
	
	public void OnDetail()
	{
		if (mIsShowDetail)
		{
			Detail.SetActive(false);
		}
		else
		{
			Detail.SetActive(true);
		}

		mIsShowDetail = !mIsShowDetail;
	}

	public void UpdateUI()
	{
		// Only room 105 on tables other than 19 is handled; elsewhere UpdateUI changes nothing and
		// mMatch keeps its last state.
		if (GameManager.msRoomData.GetCurrentRoomId() == 105 && GameManager.msRoomData.GetCurrentTableId() != 19)
		{
			if (GameManager.msRoomData.GetMatchInofs().Count > 0)
			{
				mMatch.SetActive(true);

				mInfo[0].text = GameManager.msRoomData.GetMatchInofs()[0].mSoccerNum.ToString();
				// The remaining time is divided by 60 before the minute suffix, so 120 shows as
				// "2分钟".
				mInfo[1].text = (GameManager.msRoomData.GetMatchInofs()[0].RestTime / 60).ToString() + "分钟";
				mInfo[2].text = GameManager.msRoomData.GetMatchInofs()[0].playNum.ToString() + "/" + GameManager.msRoomData.GetMatchInofs()[0].MaxNum.ToString();
			}
			else
			{
				mMatch.SetActive(false);
			}
		}
	}
}
