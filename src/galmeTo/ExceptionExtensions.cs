/*
 * Lets any exception log itself as exp.createErrorLog() through ErrorLogger.
 */
using System;

namespace galmeTo
{
    internal static class ExceptionExtensions
    {
        internal static void createErrorLog(this Exception exp)
        {
            ErrorLogger.createErrorLog(exp);
        }
    }
}
