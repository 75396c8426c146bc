/*
 * Shows on and off buttons for the music, sound and card settings and stores the settings in
 * GameManager.msSystemData. For each setting, index 2n is the button shown when the setting is on,
 * and 2n+1 is shown when it is off. OnEnable syncs the visible buttons with the stored config.
 * OnWidgetClick with ID 0 to 5 swaps the pair and writes the setting: even IDs store true and odd
 * IDs store false.
 */
using UnityEngine;

public class MusicControl : LibClickResponseWidget {
    /// <summary>
    /// Needs six entries in this order: music on, music off, sound on, sound off, card on, card
    /// off.
    /// </summary>
    public ClickEnableWidget[] m_Buttons;
    public void OnEnable()
    {
        // If system data is not available yet, all buttons keep whatever visibility they already
        // had.
        if (GameManager.msSystemData == null)
        {
            return;
        }
        if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.MUSIC_CONFIG))
        {
            m_Buttons[0].gameObject.SetActive(true);
            m_Buttons[1].gameObject.SetActive(false);
        }
        else
        {
            m_Buttons[0].gameObject.SetActive(false);
            m_Buttons[1].gameObject.SetActive(true);
        }
      
        if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.SOUND_CONFIG))
        {
            m_Buttons[2].gameObject.SetActive(true);
            m_Buttons[3].gameObject.SetActive(false);
        }
        else
        {
            m_Buttons[2].gameObject.SetActive(false);
            m_Buttons[3].gameObject.SetActive(true);
        }
      
        if (GameManager.msSystemData.IsConfigOpen(SystemData.Config.CARD_CONFIG))
        {
            m_Buttons[4].gameObject.SetActive(true);
            m_Buttons[5].gameObject.SetActive(false);
        }
        else
        {
            m_Buttons[4].gameObject.SetActive(false);
            m_Buttons[5].gameObject.SetActive(true);
        } 
    }
    /// <summary>
    /// Each ID switches the visible button and saves the config. IDs outside 0 to 5 change nothing.
    /// </summary>
    public override void OnWidgetClick(int ID)
    {
        switch (ID)
        {
            case 0:
                m_Buttons[0].gameObject.SetActive(true);
                m_Buttons[1].gameObject.SetActive(false);
                GameManager.msSystemData.SetConfig(SystemData.Config.MUSIC_CONFIG,true);
                break;
            case 1:
                m_Buttons[0].gameObject.SetActive(false);
                m_Buttons[1].gameObject.SetActive(true);
                GameManager.msSystemData.SetConfig(SystemData.Config.MUSIC_CONFIG, false);
                break;
            case 2:
                m_Buttons[2].gameObject.SetActive(true);
                m_Buttons[3].gameObject.SetActive(false);
                GameManager.msSystemData.SetConfig(SystemData.Config.SOUND_CONFIG, true);
                break;
            case 3:
                m_Buttons[2].gameObject.SetActive(false);
                m_Buttons[3].gameObject.SetActive(true);
                GameManager.msSystemData.SetConfig(SystemData.Config.SOUND_CONFIG, false);
                break;
            case 4:
                m_Buttons[4].gameObject.SetActive(true);
                m_Buttons[5].gameObject.SetActive(false);
                GameManager.msSystemData.SetConfig(SystemData.Config.CARD_CONFIG, true);
                break;
            case 5:
                m_Buttons[4].gameObject.SetActive(false);
                m_Buttons[5].gameObject.SetActive(true);
                GameManager.msSystemData.SetConfig(SystemData.Config.CARD_CONFIG, false);
                break;

        }
    }
}
