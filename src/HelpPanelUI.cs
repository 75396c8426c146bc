/*
 * Opens the help detail page for whichever help entry was clicked, passing the click ID straight
 * through as the page index.
 */
using UnityEngine;

public class HelpPanelUI : LibClickResponseWidget
{
    public HelpDetail mHelpDetail;
    public override void OnWidgetClick(int ID)
    {
        // Only IDs 0 to 4 open a page, each showing the page with the same number; any other ID
        // does nothing.
        switch (ID)
        {
            case 0:
                mHelpDetail.Show(0);
                break;
            case 1:
                mHelpDetail.Show(1);
                break;
            case 2:
                mHelpDetail.Show(2);
                break;
            case 3:
                mHelpDetail.Show(3);
                break;
            case 4:
                mHelpDetail.Show(4);
                break;
        }
    }

}
