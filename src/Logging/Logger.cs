/*
 * Forwards errors, warnings and informational messages to System.Diagnostics.Trace, so where they
 * appear depends on the configured trace listeners.
 */
using System;
using System.Diagnostics;

namespace Dratavo.Logging
{
    /// <summary>
    /// Writes one line per call through <see cref="Trace"/>.
    /// </summary>
    public static class Logger
    {
        public static void Error(Exception exception)
        {
            Trace.TraceError("{0}", exception);
        }

        public static void Error(Exception exception, string message)
        {
            // Writes the message first, then the exception's text.
            Trace.TraceError("{0} {1}", message, exception);
        }

        public static void Error(string message)
        {
            Trace.TraceError("{0}", message);
        }

        public static void Warn(string message, object source)
        {
            // Logs only the source's type name, not the object itself, and leaves that slot empty
            // when source is null.
            Trace.TraceWarning("{0} Source: {1}", message, source == null ? null : source.GetType().Name);
        }

        public static void Info(string message)
        {
            Trace.TraceInformation("{0}", message);
        }
    }
}
