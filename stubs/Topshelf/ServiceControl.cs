// Stand-in for Topshelf's service contracts (the package is not served here): the service that
// the host starts and stops, the host's side of it, and the exit codes of a run.
using System;

namespace Topshelf
{
    public interface ServiceControl
    {
        bool Start(HostControl hostControl);

        bool Stop(HostControl hostControl);
    }

    public interface HostControl
    {
        /// <summary>Moves the start deadline to timeRemaining from now.</summary>
        void RequestAdditionalTime(TimeSpan timeRemaining);
    }

    public enum TopshelfExitCode
    {
        Ok = 0,
        AbnormalExit = 1,
        StartServiceFailed = 2,
        StopServiceFailed = 3,
        ServiceControlRequestFailed = 4
    }

    /// <summary>Where the host writes what it does; the console unless UseNLog (or another
    /// writer) is set.</summary>
    public interface HostLogWriter
    {
        void Info(string message);

        void Error(string message, Exception exception);
    }
}
