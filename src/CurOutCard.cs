/*
 * Shows one card index on two mirrored sprites, picking the sprite name set by a config flag, and
 * hides both for any index outside 0 to 111.
 */
using UnityEngine;

public class CurOutCard : MonoBehaviour
{
	private int m_nCard = 20;
	
	public UISprite mLeft;
	public UISprite mRight;
	
	public void Start()
	{
		SetCard(-1);
	}
	
	public void SetCard(int CardIndex)
	{
		if (CardIndex > -1 && CardIndex < 112)
		{
			string spriteName;
			
			if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
			{
				spriteName = GameManager.CardDef.GetCardShow(CardIndex).mLName;
			}
			else
			{
				spriteName = GameManager.CardDef.GetCardShow(CardIndex).mName;
			}
			
			mLeft.spriteName = spriteName;
			mRight.spriteName = spriteName;
			
			// m_nCard starts at 20, so Start's SetCard(-1) hides both sprites; they are shown
			// again only when going from -1 to a valid card.
			if (m_nCard < 0)
			{
				mLeft.gameObject.SetActive(true);
				mRight.gameObject.SetActive(true);
			}
			
			m_nCard = CardIndex;
		}
		else
		{
			if (m_nCard > -1)
			{
				mLeft.gameObject.SetActive(false);
				mRight.gameObject.SetActive(false);
			}
			
			m_nCard = -1;
		}
	}
	
	public int GetCard()
	{
		return m_nCard;
	}
	
	public void Clear()
	{
		SetCard(-1);
	}
}
