/*
 * Defines a leveled logging contract with five levels, from fatal down to debug. Each level has an
 * enabled check, a plain message, a message with an exception, and a composite-format overload.
 * The enabled properties let callers skip building costly messages when a level is off.
 */
using System;

namespace JALRAVIO.Logging
{
    public interface ILog
    {
        Boolean IsFatalEnabled { get; }
        Boolean IsErrorEnabled { get; }
        Boolean IsWarnEnabled { get; }
        Boolean IsInfoEnabled { get; }
        Boolean IsDebugEnabled { get; }
        void Fatal(Object message);
        void Fatal(Object message, Exception exception);
        void FatalFormat(String format, params Object[] args);
        void Error(Object message);
        void Error(Object message, Exception exception);
        void ErrorFormat(String format, params Object[] args);
        void Warn(Object message);
        void Warn(Object message, Exception exception);
        void WarnFormat(String format, params Object[] args);
        void Info(Object message);
        void Info(Object message, Exception exception);
        void InfoFormat(String format, params Object[] args);
        void Debug(Object message);
        void Debug(Object message, Exception exception);
        void DebugFormat(String format, params Object[] args);
    }
}
