/*
 * Drives the program's non-public static MainClass.Main through reflection, with scripted console
 * input, and returns everything it printed, to check the startup page, its wiring and the currency
 * menu. Run swaps Console.In and Console.Out and restores them in a finally block, even if Main
 * throws.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace galmeTo.Tests
{
    public class UiTests
    {
        /// <summary>
        /// Starts the program at MainClass.Main with the given user actions as its input (one a line)
        /// and gives what it printed.
        /// </summary>
        private static string Run(params string[] actions)
        {
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter printed = new StringWriter();
            // Each action is one input line, and the trailing newline ends the last one.
            Console.SetIn(new StringReader(string.Join("\n", actions) + "\n"));
            // TextWriter.Synchronized serializes writes to the captured output from any thread.
            Console.SetOut(TextWriter.Synchronized(printed));
            try
            {
                typeof(AppPaths).Assembly.GetType("galmeTo.MainClass")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }
            return printed.ToString();
        }

        [Fact]
        public void StartUpLoadsTheShellPageAndWiresIt()
        {
            // "1001" and "1000" answer prompts that offer [1000] YES and [1001] NO.
            string printed = Run("1001", "page mainPageLoaded:", "click searchFilterBtn", "1000", "menu menuCurrencyDollar:", "quit");

            Assert.Contains("[1000] YES  [1001] NO", printed);
            Assert.Contains("setCurrencies('Euro</option><option value=\"Euro\">Pound</option><option value=\"Pound\">Dollar</option><option value=\"Dollar\">',", printed);
            Assert.Contains("alert: " + StringResolver.ResolveString(982715211), printed);
            Assert.Equal("Dollar", AppPaths.Settings.Currency.Name);
            // Resetting and saving the settings stops the Dollar choice from persisting into later
            // tests.
            AppPaths.Settings.Reset();
            AppPaths.Settings.Save();
        }
    }
}
