/*
 * Defines a formatter type registered with the Objective-C runtime under its own name; it has only
 * the handle constructor and adds no formatting logic.
 */
using System;
using System.Linq;

using MonoMac.Foundation;
using MonoMac.AppKit;
using FMRTE_MacOS;

namespace galmeTo
{
    [Register("FMRTELicenseFormatter")]
    public class FMRTELicenseFormatter : NSFormatter
    {

        #region Constructors

        // Called when created from unmanaged code
        public FMRTELicenseFormatter (IntPtr handle) : base (handle)
        {
        }

        #endregion

        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
