/*
 * Routes a WebKit DOM event to the main window controller's donate handler, ignoring the event's
 * details.
 */
using MonoMac.WebKit;

namespace galmeTo
{
    public class DonateButtonClickListener : DomEventListener
    {
        public DonateButtonClickListener() { }

        public override void HandleEvent(DomEvent evt)
        {
            MainWindowController.getInstance().btnDonate_Click();
        }
    }
}
