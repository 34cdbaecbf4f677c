/*
 * Init must run before Main starts the Cocoa event loop, and any exception escaping either call is
 * printed and logged.
 */
using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.WebKit;

namespace galmeTo
{
	class MainClass
	{
		static void Main (string[] args)
		{
            try {
            NSApplication.Init();
            NSApplication.Main(args);
                }
            catch (Exception ex) { Console.WriteLine(StringResolver.ResolveString(982722716) + ex.Message); ErrorLogger.createErrorLog(ex); }
        }
    }
}
