using System;

namespace Tallarel.Courier
{
    /// <summary>
    /// What the Courier runtime writes about its connections; hosts plug in their own logger.
    /// </summary>
    public interface ICourierLogger
    {
        void Debug(string message);

        void Error(string message);

        void Error(Exception exception);

        void Error(string message, Exception exception);

        void Info(string message);

        void Trace(string message);
    }
}
