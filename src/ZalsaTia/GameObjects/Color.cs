/*
 * A small RGB holder whose three channel bytes can be set only through FromRgb. ColorToHex formats
 * them as a #RRGGBB string with two uppercase hex digits per channel; e.g. red 255, green 8, blue
 * 0 gives #FF0800.
 */
using System;
using System.Drawing;

namespace ZalsaTia.GameObjects
{
    internal class Color
    {
        private Byte red;
        private Byte green;
        private Byte blue;

        /// <summary>
        /// The public constructor leaves every channel at 0, so the result is black, because only
        /// FromRgb sets the fields.
        /// </summary>
        public Color()
        {
        }


        public Byte R
        {
            get
            {
                return this.red;
            }
        }

        public Byte G
        {
            get
            {
                return this.green;
            }
        }

        public Byte B
        {
            get
            {
                return this.blue;
            }
        }

        public static Color FromRgb(Byte r, Byte g, Byte b)
        {
            Color color = new Color();
            color.green = g;
            color.red = r;
            color.blue = b;
            return color;
        }

        public String ColorToHex()
        {
            return "#" + this.red.ToString("X2") + this.green.ToString("X2") + this.blue.ToString("X2");
        }
    }
}
