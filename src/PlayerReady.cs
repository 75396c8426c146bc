/*
 * Shows this object only while the ready state is READIED and hides it for any other state.
 */
using UnityEngine;

public class PlayerReady : ReadyBase
{
	void Start()
	{
	}
	
	protected override void OnStateChange(ReadyState state)
	{
		if (state == ReadyState.READIED)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
