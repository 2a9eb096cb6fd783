/*
 * Declares six levels, from Trace to Fatal, each taking an exception and a message;
 * LoggerExtensions passes null for whichever of the two is left out.
 */
using System;

namespace Tallarel.nVision.Web.DomainCore.Logging
{
    public interface ILogger
    {
        void Trace(Exception exception, string message);
        void Debug(Exception exception, string message);
        void Info(Exception exception, string message);
        void Warn(Exception exception, string message);
        void Error(Exception exception, string message);
        void Fatal(Exception exception, string message);
    }
}
