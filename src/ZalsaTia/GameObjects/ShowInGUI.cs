/*
 * Defines an attribute holding a single Show flag, read through the Show property and rendered as
 * "True" or "False" by ToString.
 */
using System;

namespace ZalsaTia.GameObjects
{
    internal class ShowInGUI : Attribute
    {
        public bool _show = false;
        public ShowInGUI(bool s)
        {
            _show = false;
        }
        public bool Show
        {
            get { return _show; }
        }
        public override string ToString()
        {
            return $"{_show}";
        }
    }
}
