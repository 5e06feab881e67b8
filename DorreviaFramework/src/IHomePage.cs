/*
 * Home page contract bracketed by Init and UnInit: it shows the user, sets menu visibility per
 * screen and menu state per event, and shows or hides progress text and cursor.
 */
using System;
using Dorrevia.Framework;


namespace Dorrevia.Framework
{
    public interface IHomePage
    {
        int Init();
        int UnInit();

        void DisplayUser(String User);

        void UpdateMenuVisibilityFor(String ScreenName);

        void UpdateMenuStateFor(String EventName);

        void DisableAllMenuState();

        void SetPortDetectStatus(IPortDetectStatus IPortDetectStatus);

        void showProgressText(string ProgressTxt);
        void hideProgressText();
        void showCursorProgress();
        void stopCursorProgress();

    }
}
