using System;

namespace FMRTE_Core.Managers
{
    /// <summary>
    /// Holds one exchange rate, where Value is the number of units of this currency per pound.
    /// </summary>
    public class Currency
    {
        // Nome:Dólares Canadense: CAD
        private string _name;
        // Valor: $1.80
        private double _value;
        // Símbolo: R$
        private string _symbol;

        public Currency()
        {}

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public string Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                _symbol = value;
            }
        }

        /// <summary>
        /// Converts value to currency format
        /// </summary>
        /// <param name="valuePounds">Value in pound</param>
        /// <param name="currency">Desired Currency</param>
        /// <returns>Value in on the fronted currency</returns>
        public static double poundToCurrency(double valuePounds, Currency currency)
        {
            // Multiplies by the per-pound rate, so 1000 pounds at 1.80 gives 1800. Math.Round
            // rounds halves to the even number, so 2.5 gives 2.
            double newValue = (valuePounds * currency.Value);

            return Math.Round(newValue);
        }

        /// <summary>
        /// Converts value in currency to pound
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="currency">desired</param>
        /// <returns></returns>
        public static int CurrencyToPound_Int32(int value, Currency currency)
        {
            // The int is promoted to double, so nothing is cut off before rounding. 1800 at a rate
            // of 1.80 gives 1000.
            double newValue = (value / currency.Value);

            return (int)Math.Round(newValue);
        }

        /// <summary>
        /// Same as CurrencyToPound_Int32, but the rounded result stays a double, so it cannot
        /// overflow an int.
        /// </summary>
        public static double CurrencyToPound(int value, Currency currency)
        {
            double newValue = (value / currency.Value);

            return Math.Round(newValue);
        }

        public override string ToString()
        {
            return Name + ", " + Symbol;
        }
    }
}
