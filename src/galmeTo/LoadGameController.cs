/*
 * Extends ProgressDialogBase with methods named for setting a title, showing the dialog and
 * attaching an IProgressOperation.
 */
using FMRTE_GUI.Core.Exporters;

namespace galmeTo {
    public class LoadGameController : ProgressDialogBase {

        public void setTitle(string str) {
        
        }

        public void setShowDialog() {

        }

        public void setIProgressOperation(IProgressOperation operation) {
        
        }

    }
}
