/*
 * Writes timestamped, level-filtered lines through System.Diagnostics.Trace into a file named per
 * day, using only static state. StartTraceLog records the path prefix and naming mode, then
 * attaches a file listener. WriteLine filters by level and, under a lock, closes and reopens the
 * log when the date has changed before it writes. The static constructor writes a start banner,
 * and Close writes an end banner and closes the Trace listeners.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BraveRio {
    public enum LogLevel {
        Debug = 0,
        Info,
        Error,
        None,
    }

    public class TraceLog {
        /// <summary>
        /// Threshold shared by all callers; messages below it are dropped.
        /// </summary>
        public static LogLevel mLogLevel = LogLevel.Debug;

        static DateTime mDate;
        static int mNameMode;
        static string mPath;
        static object lockObject = new object();

        static TraceLog() {
            Init();
        }

        /// <summary>
        /// Runs only when an instance is finalized; the static methods never need an instance.
        /// </summary>
        ~TraceLog() {
            Close();
        }

        /// <summary>
        /// Example: with the threshold at Info, Debug is dropped while Info and Error pass. None
        /// drops everything.
        /// </summary>
        static bool ShouldLog(LogLevel wanted) {
            if(wanted < mLogLevel || mLogLevel == LogLevel.None) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The path is joined directly, so it must end with a separator. Mode 1 gives the day of
        /// month, mode 2 gives MMdd and mode 3 gives yyyyMMdd. Mode 0 and any other value give the
        /// culture's weekday name.
        /// </summary>
        static string FileName(string path, DateTime date, int nameMode) {
            switch(nameMode) {
                case 0:
                    return path + date.ToString("dddd") + ".TXT";
                case 1:
                    return path + date.ToString("dd") + ".TXT";
                case 2:
                    return path + date.ToString("MMdd") + ".TXT";
                case 3:
                    return path + date.ToString("yyyyMMdd") + ".TXT";
                default:
                    return path + date.ToString("dddd") + ".TXT";
            }
        }

        static void Init() {
            Trace.AutoFlush = true;
            Trace.WriteLine("**************************************************");
            Trace.WriteLine("START LOG TRACE: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff"));
            Trace.WriteLine("**************************************************");
        }

        public static void StartTraceLog(string path, int nameMode) {
            mDate = DateTime.Today;
            mNameMode = nameMode;
            mPath = path;
            string name = "";

            try {
                name = FileName(mPath, mDate, mNameMode);
                FileInfo fileInfo = new FileInfo(name);
                if(fileInfo.Exists) {
                    // Names repeat over time, such as a weekday name, so a file last written on an
                    // earlier day is deleted to start fresh. File errors are swallowed so the
                    // listener is still added.
                    if(fileInfo.LastWriteTime.Date != mDate) {
                        fileInfo.Delete();
                    }
                }
            } catch { }
            Trace.Listeners.Add(new TextWriterTraceListener(name));
            Init();
        }

        public static void Close() {
            try {
                Trace.WriteLine("**************************************************");
                Trace.WriteLine("END LOG TRACE: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                Trace.WriteLine("**************************************************");
                Trace.Flush();
                Trace.Close();
            } catch { }
        }

        public static void WriteLine(string str) {
            // Logs at the current threshold level, so these overloads pass the filter unless it is
            // None.
            WriteLine(mLogLevel, str);
        }
        public static void WriteLine(string str, Exception ex) {
            WriteLine(mLogLevel, str, ex);
        }
        public static void WriteLine(LogLevel level, string str) {
            if(!ShouldLog(level)) {
                return;
            }

            lock(lockObject) {
                // mDate stays at its default until StartTraceLog runs. The first write without it
                // therefore calls StartTraceLog with a null path, and the file gets only the
                // weekday name.
                if(mDate != DateTime.Today) {
                    Close();
                    // Drops every listener after the first, including the file listener that
                    // StartTraceLog added, before a new one is attached.
                    while(Trace.Listeners.Count > 1)
                        Trace.Listeners.RemoveAt(1);
                    StartTraceLog(mPath, mNameMode);
                }
                // The leading line break leaves a blank line between entries.
                Trace.WriteLine("\r\n" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff: ") + str);
            }
        }
        public static void WriteLine(LogLevel level, string str, Exception ex) {
            // Appends the exception's message, source and stack trace to the text before logging
            // it at the given level.
            str += "\r\nMessage: " + ex.Message +
                "\r\nSource: " + ex.Source +
                "\r\n StackTrace:" + ex.StackTrace;
            WriteLine(level, str);
        }
    }
}
