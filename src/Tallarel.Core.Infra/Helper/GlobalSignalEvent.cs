using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Tallarel.Core.Infra.Helper
{
    /// <summary>
    /// A machine-wide auto-reset event: a Set from any process that opens the same name wakes one
    /// waiter, and Sets made before a wait count as one. On Windows it is the named kernel event
    /// "Global\name". Elsewhere (Mono on Linux) a named event reaches only its own process, so it
    /// is the POSIX named semaphore "/name", posted only while its count is zero.
    /// </summary>
    internal sealed class GlobalSignalEvent
    {
        private const int O_CREAT = 0x40;
        private const int EINTR = 4;

        private readonly EventWaitHandle _event;
        private readonly IntPtr _semaphore;

        public GlobalSignalEvent(bool initialState, string name)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                _event = new EventWaitHandle(initialState, EventResetMode.AutoReset, @"Global\" + name);
                return;
            }

            _semaphore = sem_open("/" + name, O_CREAT, Convert.ToUInt32("666", 8), initialState ? 1u : 0u);
            if (_semaphore == IntPtr.Zero)
            {
                throw new IOException($"sem_open /{name} failed, errno {Marshal.GetLastWin32Error()}");
            }

            // A semaphore left by an earlier process keeps its count, so the initial state is set
            // again here.
            if (initialState)
            {
                Set();
            }
        }

        public bool Set()
        {
            if (_event != null)
            {
                return _event.Set();
            }

            return sem_getvalue(_semaphore, out var count) == 0 && count > 0 || sem_post(_semaphore) == 0;
        }

        /// <summary>
        /// True when signalled, false when the timeout passed first.
        /// </summary>
        public bool WaitOne(TimeSpan timeout)
        {
            if (_event != null)
            {
                return _event.WaitOne(timeout);
            }

            var deadline = DateTimeOffset.UtcNow + timeout;
            var until = new Timespec
            {
                Seconds = deadline.ToUnixTimeSeconds(),
                Nanoseconds = deadline.UtcTicks % TimeSpan.TicksPerSecond * 100
            };

            // The runtime's own signals can interrupt the wait; it is resumed with the same
            // deadline.
            while (sem_timedwait(_semaphore, ref until) != 0)
            {
                if (Marshal.GetLastWin32Error() != EINTR)
                {
                    return false;
                }
            }

            return true;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Timespec
        {
            public long Seconds;
            public long Nanoseconds;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr sem_open(string name, int oflag, uint mode, uint value);

        [DllImport("libc", SetLastError = true)]
        private static extern int sem_post(IntPtr semaphore);

        [DllImport("libc", SetLastError = true)]
        private static extern int sem_getvalue(IntPtr semaphore, out int value);

        [DllImport("libc", SetLastError = true)]
        private static extern int sem_timedwait(IntPtr semaphore, ref Timespec until);
    }
}
