/*
 * Rebuilds a UIGrid of personal room rows. It destroys the existing children and creates one
 * mPerRoomItem per info. Each row is filled and given the shared password panel, and the grid is
 * flagged to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
public class PersonalRoomGrid : MonoBehaviour
{
    public GameObject mPerRoomItem;
    public PersonalPasswordInput mPasswordobj;
    public void UpdateUI(List<RoomData.PersonalRoomInfo> infos)
    {
        foreach (Transform child in transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject roomItem = NGUITools.AddChild(gameObject, mPerRoomItem);
            // Rows are named "friendItem" plus their list index, for example "friendItem0".
            roomItem.name = "friendItem" + i;
            roomItem.transform.parent = transform;
            roomItem.GetComponent<PersonalRoomItem>().UpdateUI(infos[i]);
            roomItem.GetComponent<PersonalRoomItem>().SetPasswordPanel(mPasswordobj);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
