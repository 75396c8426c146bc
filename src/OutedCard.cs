/*
 * Lays out played cards across CardGroup children, filling one group until it is full and then
 * moving to the next; Clear keeps the groups for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutedCard : MonoBehaviour
{
	public GameObject CardGroupPrefab;
	private List<CardGroup> mCardGroupList = new List<CardGroup>();
	private int mnCurrentGroup = -1;
	
	public void AddCard(int CardIndex)
	{
		// Count is tested first, so an empty list is never indexed with -1. A new group is built
		// only when the current one is the last; otherwise the next existing group is reused.
		if (mCardGroupList.Count == 0 || 
		    !mCardGroupList[mnCurrentGroup].IsMayAdd())
		{
			if (mnCurrentGroup == mCardGroupList.Count - 1)
			{
				AddGroup();
			}
			
			mnCurrentGroup++;
		}
		
		mCardGroupList[mnCurrentGroup].AddCard(CardIndex);
	}
	
	
	
	private void AddGroup()
	{
		GameObject newObj = Instantiate(CardGroupPrefab) as GameObject;
		newObj.transform.parent = transform;
		Vector3 vec = Vector3.one;
		// Each new group sits 80 further left, starting at x 40: 40, -40, -120 and so on.
		vec.x = 40-80*mCardGroupList.Count;
		newObj.transform.localPosition = vec;
		newObj.transform.localScale = Vector3.one;
		newObj.transform.localRotation = new Quaternion(0, 0, 0, 1);
		
		mCardGroupList.Add(newObj.GetComponent<CardGroup>());
	}
	
	public void Clear()
	{
		for (int i = 0; i <= mnCurrentGroup; ++i)
		{
			mCardGroupList[i].Clear();
		}
		
		if (mCardGroupList.Count > 0)
		{
			mnCurrentGroup = 0;
		}
	}
}
