/*
 * Animates a fold-out row of six buttons that slide out beside a "more" button. After one frame,
 * SetTweenPosition aligns every position tween with the more button and works out start and end x
 * offsets in 90-unit steps. OnMoreClick flips the fold state and plays all six tweens forward or
 * in reverse. Each per-button finished callback then plays or resets that button's scale tween.
 * When folding, the first three callbacks also hide their buttons. Both tween arrays must hold at
 * least six entries in the same order.
 */
using UnityEngine;
using System.Collections;

public class MainTopRightBtn : MonoBehaviour {
    public TweenPosition[] mTweenTopRight;
    public TweenScale[] mTweenScaleRight;
    public Transform mMoreBtn;
    /// <summary>
    /// Starts folded; each OnMoreClick flips it, and the finished callbacks read the value after
    /// the flip.
    /// </summary>
    bool mUnfold = false;
	// Use this for initialization

	private void Start () {	
        StartCoroutine(SetTweenPosition());
    }
	
    public IEnumerator SetTweenPosition()
    {
        // Waits one frame before it reads mMoreBtn's local position.
        yield return 0;
        // With the more button at x = 0: i = 0 slides 0 to -90 and i = 2 slides 0 to -270. i = 3
        // slides -90 to -360, and i = 5 slides -270 to -540. So the last three start one slot
        // further out than the first three.
        for (int i = 0; i < 6; i++)
        {
            mTweenTopRight[i].from.y = mMoreBtn.localPosition.y;
            mTweenTopRight[i].to.y = mMoreBtn.localPosition.y;
            if (i > 2)
            {
                mTweenTopRight[i].from.x = mMoreBtn.localPosition.x - 90 * (i - 2);
            }
            else
            {
                mTweenTopRight[i].from.x = mMoreBtn.localPosition.x;
            }
            mTweenTopRight[i].to.x = mMoreBtn.localPosition.x - 90 * (i + 1);
        }

        // mUnfold is false here, so the first three buttons start hidden and only appear on
        // unfold. Indices 3 to 5 stay active.
        mTweenTopRight[0].gameObject.SetActive(mUnfold);
        mTweenTopRight[1].gameObject.SetActive(mUnfold);
        mTweenTopRight[2].gameObject.SetActive(mUnfold);
       
    }
    public void OnMoreClick()
    {
        mUnfold = !mUnfold;
        if (mUnfold)
        {
            mTweenTopRight[3].PlayForward();
            mTweenTopRight[4].PlayForward();
            mTweenTopRight[5].PlayForward();
            // Each of the first three buttons is activated before its tween plays forward, so it
            // is visible while it slides out.
            mTweenTopRight[0].gameObject.SetActive(mUnfold);
            mTweenTopRight[0].PlayForward();
            mTweenTopRight[1].gameObject.SetActive(mUnfold);
            mTweenTopRight[1].PlayForward();
            mTweenTopRight[2].gameObject.SetActive(mUnfold);
            mTweenTopRight[2].PlayForward();
         }
         else
        {
            mTweenTopRight[0].PlayReverse();
            mTweenTopRight[1].PlayReverse();
            mTweenTopRight[2].PlayReverse();
            mTweenTopRight[3].PlayReverse();
            mTweenTopRight[4].PlayReverse();
            mTweenTopRight[5].PlayReverse();   
        }
     }
    /// <summary>
    /// The finished callbacks map to indices 0 to 5 in both tween arrays. When unfolded they play
    /// the scale tween forward; otherwise they rewind it.
    /// </summary>
    public void OnSetingFinished()
    {
        if (mUnfold)
        {
            mTweenScaleRight[0].PlayForward();
        }
        else
        {
            mTweenScaleRight[0].ResetToBeginning();
            // Hiding runs only after the reverse slide has finished, so the button stays visible
            // while it slides back. This restores the hidden state set up in SetTweenPosition.
            mTweenTopRight[0].gameObject.SetActive(mUnfold);
        }
    }
    public void OnFriendFinished()
    {
        if (mUnfold)
        {
            mTweenScaleRight[1].PlayForward();
        }
        else
        {
            mTweenScaleRight[1].ResetToBeginning();
            mTweenTopRight[1].gameObject.SetActive(mUnfold); 
        }
    }
    public void OnRankFinished()
    {
        if (mUnfold)
        {
            mTweenScaleRight[2].PlayForward();
        }
        else
        {
            mTweenScaleRight[2].ResetToBeginning();
            mTweenTopRight[2].gameObject.SetActive(mUnfold); 
        }
    }
    /// <summary>
    /// Shop, reward and notice (indices 3 to 5) only reset their scale tween and are never hidden.
    /// </summary>
    public void OnShopFinished()
    {
        if (mUnfold)
        {
            mTweenScaleRight[3].PlayForward();
        }
        else
        {
            mTweenScaleRight[3].ResetToBeginning();
        }
    }
    public void OnRewardFinished()
    {
        if (mUnfold)
        {
            mTweenScaleRight[4].PlayForward();
        }
        else
        {
            mTweenScaleRight[4].ResetToBeginning();
        }
    }
    public void OnAnoticeFinished()
    {
        if (mUnfold)
        {
            mTweenScaleRight[5].PlayForward();
        }
        else
        {
            mTweenScaleRight[5].ResetToBeginning();
        }
    }
	void Update () {	
    }
}
