/*
 * DOM event listener that forwards every event it receives to the main window's save-game click
 * handler.
 */
using MonoMac.WebKit;

namespace galmeTo
{
    public class SaveGameButtonClickListener : DomEventListener
    {
        public SaveGameButtonClickListener()
        {
        }

        public override void HandleEvent(DomEvent evt)
        {
            MainWindowController.getInstance().btnSaveGame_Click();
        }
    }
}
