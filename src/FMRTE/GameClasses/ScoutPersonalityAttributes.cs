/*
 * Holds eight short personality ratings and derives two weighted totals from them: the sum of
 * positive ratings and the size of negative ratings, each multiplied by valWeight. Both totals are
 * found by reflecting over the public properties, and the constructor computes them from the field
 * defaults. Later changes to ratings or to valWeight leave MaxValue and MaxNegValue stale until
 * calcMax or calcMaxNeg is called again.
 */
using System.Runtime.CompilerServices;

namespace FMRTE.GameClasses
{
    internal class ScoutPersonalityAttributes
    {
        /// <summary>
        /// Every rating starts at 1, so a new instance gets MaxValue 800 (eight ratings times 100
        /// times 1) and MaxNegValue 0.
        /// </summary>
        private short _Adaptability = 1;
        private short _Ambition = 1;
        private short _Loyalty = 1;
        private short _Pressure = 1;
        private short _Professional = 1;
        private short _Sportmanship = 1;
        private short _Temperament = 1;
        private short _Controversy = 1;
        public double MaxValue = 0d;
        public double MaxNegValue = 0d;
        /// <summary>
        /// Multiplier applied to each rating in both totals.
        /// </summary>
        public byte valWeight = 100;

        /// <summary>
        /// The field initializers run before this body, so both totals see the default ratings and
        /// weight.
        /// </summary>
        public ScoutPersonalityAttributes() : base()
        {
            MaxValue = calcMax();
            MaxNegValue = calcMaxNeg();
        }

        public short Adaptability
        {
            get
            {
                return _Adaptability;
            }
            set
            {
                _Adaptability = value;
            }
        }

        public short Ambition
        {
            get
            {
                return _Ambition;
            }
            set
            {
                _Ambition = value;
            }
        }

        public short Loyalty
        {
            get
            {
                return _Loyalty;
            }
            set
            {
                _Loyalty = value;
            }
        }

        public short Pressure
        {
            get
            {
                return _Pressure;
            }
            set
            {
                _Pressure = value;
            }
        }

        public short Professional
        {
            get
            {
                return _Professional;
            }
            set
            {
                _Professional = value;
            }
        }

        public short Sportsmanship
        {
            get
            {
                return _Sportmanship;
            }
            set
            {
                _Sportmanship = value;
            }
        }

        public short Temperament
        {
            get
            {
                return _Temperament;
            }
            set
            {
                _Temperament = value;
            }
        }

        public short Controversy
        {
            get
            {
                return _Controversy;
            }
            set
            {
                _Controversy = value;
            }
        }

        public double calcMax()
        {
            double val = default;
            short curVal;
            var t = GetType();
            // GetProperties returns the public properties, so any public property added to this
            // class must be a short or the unboxing cast below throws; the public fields are not
            // included.
            foreach (System.Reflection.PropertyInfo prop in t.GetProperties())
            {
                curVal = (short)prop.GetValue(this, null);
                if (curVal > 0)
                {
                    // Only ratings above zero count. The byte times short product is computed as
                    // an int and then added to the double.
                    val += valWeight * curVal;
                }
            }

            return val;
        }

        public double calcMaxNeg()
        {
            double val = default;
            short curVal;
            var t = GetType();
            foreach (System.Reflection.PropertyInfo prop in t.GetProperties())
            {
                curVal = (short)prop.GetValue(this, null);
                if (curVal < 0)
                {
                    // Negating the weight turns a negative rating into a positive amount; for
                    // example, Temperament -3 gives -100 * -3 = 300.
                    val += -valWeight * curVal;
                }
            }

            return val;
        }
    }
}
