/*
 * Forwards every DOM event it receives, of any type, to the main window controller's load-game
 * handler.
 */
using MonoMac.Foundation;
using MonoMac.WebKit;

namespace galmeTo {
    public class LoadGameButtonClickListener : DomEventListener
    {

        public override void HandleEvent(DomEvent evt) {
            MainWindowController.getInstance().btnLoadGame_Click();
        }
    }
}
