using UnityEngine;

public class PlayerReady : ReadyBase
{
	void Start()
	{
	}
	
	protected override void OnStateChange(ReadyState state)
	{
		// HIDE also shows this object; only NORMAL hides it.
		if (state == ReadyState.READIED
		    || state == ReadyState.HIDE)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
