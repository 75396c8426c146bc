/*
 * Singleton audio component that plays voice clips chosen by gender from three pairs of clip
 * arrays. Card and table sounds sometimes replace the requested clip with an alternate, based on a
 * random roll. Every clip goes through PlaySound, which plays only while the sound setting is on.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour 
{
	/// <summary>
	/// Indices into the table sound arrays.
	/// </summary>
	public enum TableAudioIndex { SAI_HUR = 6, SAI_HUZ = 7, SAI_FLOW_LIMIT = 8 }

	public AudioClip[] mBoySound;
	public AudioClip[] mGirlSound;
	
	public AudioClip[] mBoyCardSound;
	public AudioClip[] mGirlCardSound;
	
	public AudioClip[] mBoyTableSound;
	public AudioClip[] mGirlTableSound;
	
	/// <summary>
	/// Holds whichever instance ran Awake most recently.
	/// </summary>
	public static SoundMgr msInstance = null;
	void Awake()
	{
		msInstance = this;
	}

	public void PlayParseSound(bool IsBoy,int index)
	{
		AudioClip[] playSource = mGirlSound;
		if(IsBoy == true)
		{
			playSource = mBoySound;
		}

		if(index<0 || index >= playSource.Length)
		{
			return;
		}

		PlaySound(playSource[index]);
	}

	/// <summary>
	/// Accepts card indices 0–109 and looks up the card's model index to choose a clip. The
	/// resulting index is not bounds-checked, so the card clip arrays must hold every model index
	/// plus alternates 22–26.
	/// </summary>
	public void PlayCardSound(bool IsBoy,int cardIndex)
	{
		if(cardIndex < 0 || cardIndex > 109)
		{
			return;
		}

		int index = GameManager.CardDef.GetCardShow(cardIndex).mModelIndex;

		AudioClip[] playSource = mGirlCardSound;
		if(IsBoy == true)
		{
			playSource = mBoyCardSound;
		}

		// Integer Random.Range excludes its maximum, so the roll is 0–99. For example, model 6
		// with a roll of 15 plays clip 22 (20% chance). The last two branches swap at only 5%.
		int random = Random.Range(0,100);
		if(index == 6 || index == 8 )
		{
			if(random < 20)
				index = 22;
		}else if(index == 3 || index == 5 )
		{
			if(random < 20)
				index = 23;
		}else if(index == 14 || index == 10 )
		{
			if(random < 20)
				index = 24;
		}else if( (index>=0 && index <=2)||(index>=15 && index <=17))
		{
			if(random < 5)
				index = 25;
		}else
		{
			if(random < 5)
				index = 26;
		}

		PlaySound(playSource[index]);
	}

	public void PlayTableSound(bool IsBoy,int index)
	{
		AudioClip[] playSource = mGirlTableSound;
		if(IsBoy == true)
		{
			playSource = mBoyTableSound;
		}
		
		if(index<0 || index >= playSource.Length)
		{
			return;
		}

		// Index 0 becomes clip 9 on a roll of 0–2 and clip 10 on 3–5. Indices 1 and 2 become clip
		// 11 on 0–9. Clips 9–11 are not covered by the length check above.
		int random = Random.Range(0,100);
		if(index == 0)
		{
			if(random < 6)
			{
				if(random<3)
				{
					index = 9;
				}else
				{
					index = 10;
				}
			}
		}
		if(index == 1 || index ==2)
		{
			if(random<10)
			{
				index = 11;
			}
		}
		PlaySound(playSource[index]);
	}

	/// <summary>
	/// Every clip is gated on SOUND_CONFIG.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
		if(GameManager.msSystemData.IsConfigOpen(SystemData.Config.SOUND_CONFIG) == true)
		{
			NGUITools.PlaySound(clip);
		}
	}
}
