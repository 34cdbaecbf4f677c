/*
 * Attribute carrying one string given at construction, exposed through the read-only Name
 * property.
 */
using System;

namespace ZalsaTia.GameObjects
{
    class InternationalizedNameAttribute : Attribute
    {
        private string name;

        public InternationalizedNameAttribute(string n)
        {
            name = n;
        }

        public string Name
        {
            get
            { return name; }
        }
    }
}
