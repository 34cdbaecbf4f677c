/*
 * Starts a bundled executable and compares a downloaded version string with the running assembly's
 * version. CheckForUpdates downloads the version text, stores it and the local check time in
 * AppPaths.Settings, then reports to the optional listener and shows a message box. Any exception,
 * including a version string that cannot be parsed, is logged and reported to the listener with
 * its error flag set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

internal static class UpdateChecker
{
    internal static bool LaunchGame()
    {
        try
        {
            // Returns false when the file is missing or starting it throws; a thrown exception is
            // also logged.
            string path = System.IO.Path.Combine(AppPaths.GetResourcePath(), StringResolver.ResolveString(982736151));
            if (File.Exists(path))
            {
                Process.Start(path);
                return true;
            }
            return false;
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex);
            return false;
        }
    }

    internal static void CheckForUpdates(bool showMessages, IUpdateCheckListener listener)
    {
        try
        {
            Version version1 = Assembly.GetExecutingAssembly().GetName().Version;
            Version version2 = null;
            string path = String.Empty;
            using (WebClient webClient = new WebClient())
            {
                path = webClient.DownloadString(StringResolver.ResolveString(982736168));
                // new Version throws on text that is not a version, which jumps to the catch
                // before the settings are saved.
                version2 = new Version(path);
            }
            AppPaths.Settings.LatestVersionAvailable = path;
            AppPaths.Settings.LastTimeCheckedVersion = DateTime.Now;
            AppPaths.Settings.Save();
            // Versions compare component by component as numbers, so local 1.2.0 against remote
            // 1.10.0 reports an update.
            if (version2 != null && version1 < version2)
            {
                if (listener != null)
                    listener.UpdateCheckerResponse(true, false);
                // This update notice is shown even when showMessages is false.
                global::FMRTE_MacOS.MessageBox.Show(StringResolver.ResolveString(982736209) + AppPaths.GetAppVersion() + StringResolver.ResolveString(982736240) + path + StringResolver.ResolveString(982736287) + Environment.NewLine + Environment.NewLine + StringResolver.ResolveString(982736309) + Environment.NewLine + StringResolver.ResolveString(982736370) + Environment.NewLine + StringResolver.ResolveString(982736397) + Environment.NewLine + StringResolver.ResolveString(982736442), StringResolver.ResolveString(982736485));
            }
            else if (version2 != null)
            {
                if (listener != null)
                    listener.UpdateCheckerResponse(false, false);
                // The up-to-date notice appears only when messages were requested.
                if (showMessages)
                    global::FMRTE_MacOS.MessageBox.Show(StringResolver.ResolveString(982736209) + AppPaths.GetAppVersion() + StringResolver.ResolveString(982736522) + Environment.NewLine + Environment.NewLine + StringResolver.ResolveString(982736545), StringResolver.ResolveString(982736720));
            }
            else
            {
                if (listener != null)
                    listener.UpdateCheckerResponse(false, false);
                // This branch shows its notice whatever showMessages says.
                global::FMRTE_MacOS.MessageBox.Show(StringResolver.ResolveString(982736209) + AppPaths.GetAppVersion() + StringResolver.ResolveString(982736522) + Environment.NewLine + Environment.NewLine + StringResolver.ResolveString(982736545), StringResolver.ResolveString(982736720));
            }
        }
        catch (Exception ex)
        {
            // The listener's second argument is true only on this failure path, and it is called
            // before the error is logged.
            if (listener != null)
                listener.UpdateCheckerResponse(false, true);
            if (showMessages)
                global::FMRTE_MacOS.MessageBox.Show(StringResolver.ResolveString(982736746) + Environment.NewLine + Environment.NewLine + StringResolver.ResolveString(982736817), StringResolver.ResolveString(982728796));
            ErrorLogger.createErrorLog(ex);
        }
    }
}
