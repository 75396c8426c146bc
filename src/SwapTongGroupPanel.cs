/*
 * Builds one clickable TongGroup per tong and reports the clicked position back to
 * SwapTongPanel.SelectTong.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapTongGroupPanel : MonoBehaviour {
    public SwapTongPanel mSwapTongPanel;
    public GameObject TongZuType;
    public void SetGroup(int mode, List<TongCard> tongList)
    {

        // Old children are destroyed first. Unity defers Destroy to the end of the frame, so they
        // still exist while the new ones are added.
        foreach (Transform child in this.transform) {
            Destroy(child.gameObject);
        }

        for (int iLoop = 0; iLoop < tongList.Count; iLoop++)
        {
            GameObject newGo = NGUITools.AddChild(this.gameObject, TongZuType);
            newGo.name = "tongItem" + iLoop;
            newGo.transform.localScale = new Vector3(1f, 1f, 1f);
            TongGroup tg = newGo.GetComponent<TongGroup>();
            tg.mButton.eventReceiver = this.gameObject;
            tg.mButton.functionName = "OnClickResponse";
            // The button id is the list index, which OnClickResponse passes on unchanged.
            tg.mButton.SetID(iLoop);
            tg.transform.parent = this.transform;
            tg.ResetGroup(tongList[iLoop], true);
            this.gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }


    public void OnClickResponse(int id)
    {
        mSwapTongPanel.SelectTong(id);
    }
}
