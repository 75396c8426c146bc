/*
 * Holds a ready state and calls OnStateChange before storing a new value, but only when the value
 * differs.
 */
using UnityEngine;

public class ReadyBase : MonoBehaviour
{
	public enum ReadyState
	{
		NORMAL,
		READIED,
		HIDE
	}
	
	private ReadyState m_eState;
	public ReadyState State
	{
		get { return m_eState; }
		set
		{
			// The field starts as NORMAL, so the first set to NORMAL calls nothing.
			if (m_eState != value) { OnStateChange(value); }
			m_eState = value;
		}
	}
	protected virtual void OnStateChange(ReadyState state) {}
}
