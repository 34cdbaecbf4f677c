/*
 * Shows AppKit alerts for the macOS front end behind a MessageBox-style static API. MainWindow
 * must be assigned first: with it unset the Show overloads return silently and ShowDialog returns
 * -2. The Show overloads queue the alert through MainWindow.InvokeOnMainThread and swallow any
 * exception, while ShowDialog builds and runs its alert on the calling thread and returns the
 * pressed button's code.
 */
using System;

using MonoMac.AppKit;
using MonoMac.Foundation;

namespace FMRTE_MacOS
{
    public static class MessageBox
    {
        public static  NSWindow MainWindow { get; set; }

        /// <summary>
        /// The button and image arguments are ignored; the alert gets the fixed heading from
        /// Show(msg).
        /// </summary>
        public static void Show(string msg, MessageBoxButton btn, MessageBoxImage img)
        {
            Show(msg);
        }

        public static void Show(string msg)
        {
            try
            {
                if (MainWindow == null)
                    return;

                MainWindow.InvokeOnMainThread(delegate
                {
                    NSAlert box = new NSAlert();
                    box.InformativeText = msg;
                    box.MessageText = "galmeTo";
                    box.RunModal();
                });
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returns -2 when MainWindow is unset and -1 if the alert throws. Otherwise it returns the
        /// RunModal code for ok (first button) or NO (second). Unlike Show, it runs on the
        /// calling thread.
        /// </summary>
        public static int ShowDialog(string msg, string title, string ok)
        {
            try
            {
                if (MainWindow == null)
                    return -2;

                NSAlert box = new NSAlert();
                box.InformativeText = msg;
                box.MessageText = title;

                // AppKit numbers added buttons from 1000, so ok returns 1000 and NO returns 1001.
                box.AddButton(ok);
                box.AddButton("NO");
                return box.RunModal();
            }
            catch (Exception)
            { }
            return -1;
        }

        /// <summary>
        /// Here msg goes into the bold MessageText and title into InformativeText, the reverse of
        /// Show(msg, title); button and image arguments are ignored.
        /// </summary>
        public static void Show(string msg, string title, MessageBoxButton btn, MessageBoxImage img)
        {
            try
            {
                if (MainWindow == null)
                    return;

                MainWindow.InvokeOnMainThread(delegate
                {
                    NSAlert box = new NSAlert();
                    box.MessageText = msg;
                    box.InformativeText = title;
                    box.RunModal();
                });
            }
            catch (Exception)
            { }
        }

        public static void Show(string msg, string title)
        {
            try
            {
                if (MainWindow == null)
                    return;

                MainWindow.InvokeOnMainThread(delegate
                {
                    NSAlert box = new NSAlert();
                    box.InformativeText = msg;
                    box.MessageText = title;
                    box.RunModal();
                });
            }
            catch (Exception)
            { }
        }
    }
}
