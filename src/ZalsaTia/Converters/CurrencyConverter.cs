/*
 * Converts money amounts between the game's pound values and the currency and wage period chosen
 * in AppPaths.Settings. It also builds the matching symbol. Going to the display currency, a wage
 * is scaled up from weekly to the chosen period and then converted. Going back to the game, the
 * steps run in reverse order.
 */
using FMRTE_Core.Managers;
using ZalsaTia.Settings;
using FMRTE_MacOS;
using System;

namespace ZalsaTia.Converters
{
    class CurrencyConverter
    {
        public static double OnePoundEqlEuro = 1.149998083336528;
        public static double OnePoundEqlDollar = 1.649999976044075;

        public static string GetCurrentCurrencySymb(bool isWage = false)
        {
            if (isWage)
            {
                string strToReturn = string.Empty;
                if (AppPaths.Settings == null)
                    AppPaths.Settings.Load();
                
                if (AppPaths.Settings.Wages == EnumWages.Weekly)
                    strToReturn = "w";
                else if (AppPaths.Settings.Wages == EnumWages.Monthly)
                    strToReturn = "m";
                else if (AppPaths.Settings.Wages == EnumWages.Yearly)
                    strToReturn = "y";
                // For example, with weekly wages the result is the symbol followed by " w". Any
                // other Wages value leaves the suffix empty, giving the symbol and a trailing
                // space.
                return AppPaths.Settings.Currency.Symbol + " " + strToReturn;
            }
            return AppPaths.Settings.Currency.Symbol;
        }

        public static int ConvertToUsedCurrency(int value, bool isWage = false)
        {
            double valueEuro = value;
            if(isWage)
            {
                if (AppPaths.Settings.Wages == EnumWages.Monthly)
                    valueEuro *= 4.333;
                else if (AppPaths.Settings.Wages == EnumWages.Yearly)
                    valueEuro *= 52.3;
            }
            // Rounded to the nearest whole unit only after the currency conversion.
            return (int)Math.Round(Currency.poundToCurrency(valueEuro, AppPaths.Settings.Currency));
        }
        public static int ConvertToGameCurrency(int value, bool isWage = false)
        {
            try
            {
                // Converts to pounds first, then divides by the same factor used for display. So a
                // monthly 4333 in pounds returns 1000.
                double valueEuro = Currency.CurrencyToPound(value, AppPaths.Settings.Currency);
                if (isWage)
                {
                    if (AppPaths.Settings.Wages == EnumWages.Monthly)
                        valueEuro /= 4.333;
                    else if (AppPaths.Settings.Wages == EnumWages.Yearly)
                        valueEuro /= 52.3;
                }
                return (int)Math.Round(valueEuro);
            }
            catch(Exception ex)
            {
                // Any exception from the conversion or division shows this message, is logged, and
                // yields 0.
                MessageBox.Show("Cannot convert to game currency, value is too big. Returning 0", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                ErrorLogger.createErrorLog(ex);
                return 0;
            }
        }
    }
}
