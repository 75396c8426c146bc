/*
 * Head picker: six toggle callbacks record the chosen head as 1 to 6, and OnChangeHead sends it
 * zero-based to GameManager.msPlayerData before closing.
 */
using UnityEngine;

public class HeadSelect : MonoBehaviour {

    int mHeadIndex = 1;

    public void OnChangeHead()
    {
        if (GameManager.msPlayerData != null)
        {
            // Subtracting one turns the 1-based choice into 0 to 5; with no toggle chosen, the
            // default of 1 sends 0.
            GameManager.msPlayerData.ChangeHead(mHeadIndex - 1);
        }
        gameObject.SetActive(false);
    }
    public void OnBack()
    {
        gameObject.SetActive(false);
    }
    public void OnHead1()
    {
        // UIToggle.current is the toggle firing the callback; only its switch to on records a
        // choice, so the old toggle switching off is ignored.
        if (UIToggle.current.value == true) 
        {
            mHeadIndex = 1;
        }
    }
    public void OnHead2()
    {
        if (UIToggle.current.value == true)
        {
            mHeadIndex = 2;
        }
    }
    public void OnHead3()
    {
        if (UIToggle.current.value == true)
        {
            mHeadIndex = 3;
        }
    }
    public void OnHead4()
    {
        if (UIToggle.current.value == true)
        {
            mHeadIndex = 4;
        }
    }
    public void OnHead5()
    {
        if (UIToggle.current.value == true)
        {
            mHeadIndex = 5;
        }
    }
    public void OnHead6()
    {
        if (UIToggle.current.value == true)
        {
            mHeadIndex = 6;
        }
    }
}
