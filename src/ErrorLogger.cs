/*
 * Writes two append-only text logs in the application support folder. createErrorLog records an
 * exception together with application, OS and, when a game process is attached, session details;
 * createDiagnosticsLog appends free-form messages and adds a version header at most once every two
 * minutes. Both look up their file names and labels through StringResolver and open the file in
 * append mode for each entry, so nothing stays open between calls. The DeleteOld methods delete a
 * file once it grows past 128 KiB, so the next append starts a new one. A failure while writing a
 * diagnostics entry is passed to createErrorLog, whose own failure ends in a message box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Text;
using System.Threading;

using ZalsaTia.Exceptions;

using FMRTE_MacOS;

internal sealed class ErrorLogger
{
    public ErrorLogger()
    {
    }

    /// <summary>
    /// DateTime.MaxValue means no diagnostics header has been written yet in this process, which
    /// forces a header on the first createDiagnosticsLog call.
    /// </summary>
    internal static DateTime LastDiagnosticsTime = DateTime.MaxValue;

    public static string GetSkinInfo()
    {
        // A null or empty skin name yields one fixed resolved text; otherwise a resolved prefix is
        // followed by the skin name.
        if (AppPaths.Settings.SkinInUse == null || AppPaths.Settings.SkinInUse == string.Empty)
        {
            return StringResolver.ResolveString(982717979);
        }

        return StringResolver.ResolveString(982718004) + AppPaths.Settings.SkinInUse;
    }

    internal static void DeleteOldErrorLog()
    {
        // This is the same file name id that createDiagnosticsLog appends to, while createErrorLog
        // writes to the id that DeleteOldDiagnosticsLog uses.
        string path = Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982718017));
        DeleteIfTooLarge(path);
    }

    internal static void DeleteOldDiagnosticsLog()
    {
        string path = Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982718039));
        DeleteIfTooLarge(path);
    }

    private static void DeleteIfTooLarge(string path)
    {
        try
        {
            FileInfo file = new FileInfo(path);
            // The file is deleted only when it is strictly larger than 131072 bytes: a file of
            // exactly 131072 bytes is kept and one of 131073 is removed. Any I/O or permission
            // error is swallowed, so a file that cannot be inspected or deleted keeps growing.
            if (file.Exists && file.Length > 131072L)
            {
                file.Delete();
            }
        }
        catch
        {
        }
    }

    internal static string getFMRTEVersion()
    {
        return AppPaths.GetAppVersion();
    }

    internal static void createErrorLog(Exception exception)
    {
        // The empty string makes the other overload skip its additional-info line.
        createErrorLog(exception, string.Empty);
    }

    internal static void createErrorLog(Exception exception, string additionalInfo)
    {
        try
        {
            string logPath = Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982718039));
            // The current culture is saved, and then both the thread culture and the UI culture
            // are switched to one fixed resolved culture, so that the numbers and dates in the
            // report always use the same format.
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(StringResolver.ResolveString(982718055));
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(StringResolver.ResolveString(982718055));

            StringBuilder report = new StringBuilder();
            string version = getFMRTEVersion();
            report.AppendLine(StringResolver.ResolveString(982718067) + version);
            report.AppendLine(StringResolver.ResolveString(982718090) + Environment.OSVersion.VersionString);

            // Session details have their own try block. A failure while reading the process, the
            // game session or the loaded data is ignored, and any lines already appended stay in
            // the report, so the exception details below are still logged.
            try
            {
                if (ProcessMemory.GetCurrentProcess() != null)
                {
                    report.AppendLine(StringResolver.ResolveString(982718110));
                    // When the process reports isWSM, the version lines are skipped and only the
                    // date, the base year and the loaded-data summary follow.
                    if (!ProcessMemory.GetCurrentProcess().isWSM)
                    {
                        if (GameSession2.GetInstance().GetSource() != null)
                        {
                            report.AppendLine(StringResolver.ResolveString(982718173) + GameSession2.GetInstance().GetSource().VersionName);
                        }

                        report.AppendLine(StringResolver.ResolveString(982718213) + ProcessMemory.GetCurrentProcess().VersionDescription);
                    }

                    report.AppendLine(StringResolver.ResolveString(982718253) + GameSession2.GetGameDate());
                    report.AppendLine(StringResolver.ResolveString(982718276) + GameSession2.GetBaseYear());
                    report.AppendLine(StringResolver.ResolveString(982718299) + Environment.NewLine + DataLoader.GetInstance().ToString());
                    report.AppendLine(StringResolver.ResolveString(982718322));
                }
            }
            catch (Exception)
            {
            }

            // A null additionalInfo also passes this test and writes the label with nothing after
            // it; only the empty string suppresses the line.
            if (additionalInfo != string.Empty)
            {
                report.AppendLine(StringResolver.ResolveString(982718385) + additionalInfo);
            }

            // For an FMRTE_Exception, the message is written here and again by the general line
            // below with the same label, so it appears twice.
            if (exception is FMRTE_Exception)
            {
                report.AppendLine(StringResolver.ResolveString(982718400) + ((FMRTE_Exception)exception).Message);
            }
            else if (exception is ManagementException)
            {
                // The WMI error code is logged, then the error object as MOF text when there is
                // one, then the fields of the exception returned by GetBaseException.
                ManagementException managementException = (ManagementException)exception;
                report.AppendLine(StringResolver.ResolveString(982718417));
                report.AppendLine(StringResolver.ResolveString(982718443) + managementException.ErrorCode.ToString());
                if (managementException.ErrorInformation != null)
                {
                    report.AppendLine(StringResolver.ResolveString(982718462) + managementException.ErrorInformation.GetText(TextFormat.Mof));
                }

                Exception baseException = managementException.GetBaseException();
                if (baseException != null)
                {
                    report.AppendLine(StringResolver.ResolveString(982718488) + baseException.Message);
                    report.AppendLine(StringResolver.ResolveString(982718507) + baseException.GetType());
                    report.AppendLine(StringResolver.ResolveString(982718532) + baseException.Source);
                    report.AppendLine(StringResolver.ResolveString(982718550) + baseException.StackTrace);
                    report.AppendLine(StringResolver.ResolveString(982718572) + baseException.TargetSite);
                    report.AppendLine(StringResolver.ResolveString(982718594) + baseException.HelpLink);
                    report.AppendLine(StringResolver.ResolveString(982718614) + baseException.Data);
                }
            }

            report.AppendLine(StringResolver.ResolveString(982718400) + exception.Message);

            // Only two levels of inner exceptions are expanded field by field. Appending the
            // exception object itself uses its ToString, which already includes any deeper inner
            // exceptions.
            if (exception.InnerException != null)
            {
                Exception inner = exception.InnerException;
                report.AppendLine(StringResolver.ResolveString(982718630) + inner);
                report.AppendLine(StringResolver.ResolveString(982718654) + inner.GetType());
                report.AppendLine(StringResolver.ResolveString(982718682) + inner.Source);
                report.AppendLine(StringResolver.ResolveString(982718713) + inner.Message);
                report.AppendLine(StringResolver.ResolveString(982718745) + inner.StackTrace);

                if (inner.InnerException != null)
                {
                    Exception innerInner = inner.InnerException;
                    report.AppendLine(StringResolver.ResolveString(982718780) + innerInner);
                    report.AppendLine(StringResolver.ResolveString(982718819) + innerInner.GetType());
                    report.AppendLine(StringResolver.ResolveString(982718862) + innerInner.Source);
                    report.AppendLine(StringResolver.ResolveString(982718908) + innerInner.Message);
                    report.AppendLine(StringResolver.ResolveString(982718955) + innerInner.StackTrace);
                }
            }

            report.AppendLine(StringResolver.ResolveString(982719005) + exception.GetType());
            report.AppendLine(StringResolver.ResolveString(982719028) + exception.Source);
            report.AppendLine(StringResolver.ResolveString(982719044) + exception.StackTrace);
            report.AppendLine(StringResolver.ResolveString(982719064) + exception.TargetSite);
            report.AppendLine(StringResolver.ResolveString(982719084) + exception.HelpLink);
            report.AppendLine(StringResolver.ResolveString(982719102) + exception.Data);

            // FileMode.Append creates the file if it is missing. Each entry is framed by a
            // separator, a title, another separator and a time-and-date line before the report
            // text.
            using (FileStream stream = new FileStream(logPath, FileMode.Append))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                writer.WriteLine(StringResolver.ResolveString(982744280));
                writer.WriteLine(StringResolver.ResolveString(982719116));
                writer.WriteLine(StringResolver.ResolveString(982744280));
                writer.WriteLine(string.Empty);
                writer.WriteLine(StringResolver.ResolveString(982744422) + DateTime.Now.ToShortTimeString() + StringResolver.ResolveString(982744430) + DateTime.Now.ToShortDateString());
                writer.WriteLine(string.Empty);
                writer.WriteLine(report.ToString());
            }

            Thread.CurrentThread.CurrentCulture = previousCulture;
            Thread.CurrentThread.CurrentUICulture = previousCulture;
        }
        catch (Exception logError)
        {
            // If building or writing the log fails, a message box shows both the logging error and
            // the original exception message.
            string message = StringResolver.ResolveString(982719186) + logError.Message + Environment.NewLine + Environment.NewLine + StringResolver.ResolveString(982719213) + exception.Message;
            MessageBox.Show(message, StringResolver.ResolveString(982719240), MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    internal static void createDiagnosticsLog(string message)
    {
        createDiagnosticsLog(new StringBuilder(message));
    }

    internal static void createDiagnosticsLog(StringBuilder message)
    {
        try
        {
            string logPath = Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982718017));
            StringBuilder header = null;

            // The two minutes count from the last header, not from the last message. With a header
            // at 10:00, a message at 10:01 gets no header, while one at 10:02:30 (2.5 minutes)
            // gets a new header and restarts the window.
            if (LastDiagnosticsTime == DateTime.MaxValue || DateTime.Now.Subtract(LastDiagnosticsTime).TotalMinutes > 2)
            {
                header = new StringBuilder();
                string version = getFMRTEVersion();
                header.AppendLine(StringResolver.ResolveString(982718067) + version);
                header.AppendLine(StringResolver.ResolveString(982718090) + Environment.OSVersion.VersionString);
                // The process line is added only when a game process is attached.
                if (ProcessMemory.CurrentProcess != null)
                {
                    header.AppendLine(StringResolver.ResolveString(982719278) + ProcessMemory.GetCurrentProcess().VersionDescription + StringResolver.ResolveString(982719316));
                    if (GameSession2.GetInstance().GetSource() != null)
                    {
                        header.AppendLine(StringResolver.ResolveString(982718173) + GameSession2.GetInstance().GetSource().VersionName);
                    }
                }

                header.AppendLine(StringResolver.ResolveString(982744422) + DateTime.Now.ToShortTimeString() + StringResolver.ResolveString(982744430) + DateTime.Now.ToShortDateString());
                LastDiagnosticsTime = DateTime.Now;
            }

            using (FileStream stream = new FileStream(logPath, FileMode.Append))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                // The header sits between two resolved marker lines. Every call then writes its
                // message on one line after a resolved prefix.
                if (header != null)
                {
                    writer.WriteLine(StringResolver.ResolveString(982719325));
                    writer.WriteLine(header.ToString());
                    writer.WriteLine(StringResolver.ResolveString(982719342));
                }

                writer.WriteLine(StringResolver.ResolveString(982732689) + message.ToString());
            }
        }
        catch (Exception erro)
        {
            // Any failure, such as a locked or unwritable file, is recorded through
            // createErrorLog, which uses its own file name id and falls back to a message box.
            createErrorLog(erro);
        }
    }
}
