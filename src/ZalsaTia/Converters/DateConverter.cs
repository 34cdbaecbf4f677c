/*
 * Turns a year and a zero-based day offset into month and day. A year outside 1001–2999 or an
 * offset outside 0–369 leaves both at 0.
 */
using System;

namespace ZalsaTia.Converters
{
    class DateConverter
    {
        public static void dataCalculation(int ano, int diaMes, out int mes, out int dia)
        {
            mes = dia = 0;
            try
            {
                if (ano > 1000 && ano < 3000 && diaMes > -1 && diaMes < 365 + 5)
                {
                    DateTime dt = new DateTime(ano, 1, 1);
                    // For example, 2020 with offset 59 gives 29 February (mes 2, dia 29).
                    dt = dt.AddDays(diaMes);
                    mes = dt.Month;
                    dia = dt.Day;
                }
            }
            catch (Exception)
            {
                //cannot convert
            }
        }
    }
}
