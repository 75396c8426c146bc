using UnityEngine;
using NetWork;

public class TongGroup : MonoBehaviour
{
    public TongButton mButton;
    public UISprite[] mCardSprites;

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Shows one sprite per card of tCard in order and hides the remaining slots; for example, 3
    /// cards and 5 sprites show slots 0–2 and hide 3–4.
    /// </summary>
    public void ResetGroup(TongCard tCard, bool swap)
    {
        int nCardCount = tCard.mCard.Count;
        for (int i = 0; i < nCardCount; ++i)
        {
            string strCardName;
            // The card config flag picks which sprite name is shown: mLName when the config is
            // open, mName otherwise.
            if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
            {
                strCardName = GameManager.CardDef.GetCardShow(tCard.mCard[i]).mLName;
            }
            else
            {
                strCardName = GameManager.CardDef.GetCardShow(tCard.mCard[i]).mName;
            }
            mCardSprites[i].spriteName = strCardName;
            mCardSprites[i].gameObject.SetActive(true);
        }
        // Hiding the remaining slots keeps cards from an earlier, longer reset from staying
        // visible.
        for (int i = nCardCount; i < mCardSprites.Length; ++i)
        {
            mCardSprites[i].gameObject.SetActive(false);
        }
        // When swapping, the button's type is set without the card's mTongType.
        if (swap)
        {
            mButton.SetTongType();
        }
        else
        {
            mButton.SetTongType(tCard.mTongType);
        }
    }
}
