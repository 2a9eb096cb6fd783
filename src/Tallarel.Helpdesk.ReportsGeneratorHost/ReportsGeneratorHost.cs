using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.Reports;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.nVision.Web.DomainCore.Logging;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System.Data.Entity;

namespace Tallarel.Helpdesk.ReportsGeneratorHost
{
    public class ReportsGeneratorHost : TaskHostDisposable, IReportsGeneratorHost
    {
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly IWindsorContainer _container;
        private readonly ILogger _logger;
        private readonly List<Task> _workerTasks;
        private bool _started;
        /// <summary>
        /// Binary lock: at most one caller reads or changes _reportsQueue at a time.
        /// </summary>
        private readonly SemaphoreSlim _lockSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Starts at zero and is released once per queued checksum; workers wait on it, so its
        /// count tracks pending wake-ups.
        /// </summary>
        private readonly SemaphoreSlim _signalSemaphore = new SemaphoreSlim(0);
        private readonly List<string> _reportsQueue = new List<string>();
        /// <summary>
        /// Number of worker loops Start launches; for example, 4 gives four concurrent WorkLoopSafe
        /// tasks.
        /// </summary>
        private readonly int _reportGeneratorWorkerThreadCount;

        public ReportsGeneratorHost(IReportsConfig config, IWindsorContainer container, ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.Get("ReportsHost");
            _container = container;
            _cancellationTokenSource = new CancellationTokenSource();
            _reportGeneratorWorkerThreadCount = config.ReportGeneratorWorkerThreadCount;
            _workerTasks = new List<Task>(_reportGeneratorWorkerThreadCount);
        }

        public override bool IsRunning => _started;


        /// <summary>
        /// A timeout of -1 waits without limit. Returns false on timeout and once the shared token
        /// is cancelled, so callers skip their work instead of seeing an exception.
        /// </summary>
        private async Task<bool> WaitLock(int timeout = -1)
        {
            try
            {
                return await _lockSemaphore.WaitAsync(timeout, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        /// <summary>
        /// Only takes the checksum out of the list; the signal count stays as it was, so a worker
        /// woken for that item may find the list empty and go back to waiting.
        /// </summary>
        public async Task CancelReport(string checksum)
        {
            if (!await WaitLock())
            {
                return;
            }

            try
            {
                _reportsQueue.Remove(checksum);
            }
            finally
            {
                _lockSemaphore.Release();
            }
        }
        public async Task EnqueueReport(string checksum)
        {
            if (!await WaitLock())
            {
                return;
            }

            try
            {
                _reportsQueue.Add(checksum);
                // One signal per added item keeps the semaphore count in step with the list.
                _signalSemaphore.Release();
            }
            finally
            {
                _lockSemaphore.Release();
            }
        }
        /// <summary>
        /// Waits at most 5000 ms for the lock and returns null on timeout, cancellation or an empty
        /// list. Items are appended at the end, so FirstOrDefault takes the oldest: first in, first
        /// out.
        /// </summary>
        private async Task<string> DequeueReport()
        {
            if (!await WaitLock(5000))
            {
                return null;
            }

            try
            {
                var checkSum = _reportsQueue.FirstOrDefault();
                if (checkSum == null)
                {
                    return null;
                }

                // Remove deletes the first equal entry, which is the one just read; a checksum
                // queued twice remains once.
                _reportsQueue.Remove(checkSum);
                return checkSum;
            }
            finally
            {
                _lockSemaphore.Release();
            }
        }

        public async Task InitQueue()
        {
            using (_container.BeginScope())
            {
                _container.Resolve<IOriginCoreContext>().SetJob();
                var idsToUpdate = await _container.Resolve<IReportRepository>()
                    .GetAll()
                    .Where(r => r.ReportStatus == ReportStatus.ToDo)
                    .Select(r => r.CheckSum).ToArrayAsync();

                if (!await WaitLock())
                {
                    return;
                }

                try
                {
                    foreach (var checkSum in idsToUpdate)
                    {
                        _reportsQueue.Add(checkSum);
                    }
                    // SemaphoreSlim.Release with a count of zero throws
                    // ArgumentOutOfRangeException, so an empty result skips it; three ids release
                    // three signals.
                    if (idsToUpdate.Any())
                    {
                        _signalSemaphore.Release(idsToUpdate.Length);
                    }
                }
                finally
                {
                    _lockSemaphore.Release();
                }

            }
        }

        public override void Start()
        {
            InitQueue().Wait();

            using (_container.BeginScope())
            {
                _container.Resolve<IOriginCoreContext>().SetJob();
                var unitOfWork = _container.Resolve<IUnitOfWork>();
                var repo = _container.Resolve<IReportRepository>();
                foreach (var checkSum in repo.GetAll().Where(r => r.ReportStatus == ReportStatus.InProgress)
                    .Select(r => r.CheckSum).ToArray())
                {
                    repo.Update(new ReportUpdater()
                    {
                        Id = checkSum,
                        ReportStatus = ReportStatus.ToDo
                    });
                }
                unitOfWork.SaveChanges();
            }

            for (var i = 0; i < _reportGeneratorWorkerThreadCount; i++)
            {
                _workerTasks.Add(WorkLoopSafe());
            }
            // Set only after the workers exist, so IsRunning and Stop see them.
            _started = true;
        }


        /// <summary>
        /// An iterator: nothing here, Cancel included, runs until the caller enumerates the result.
        /// It then yields each worker task so the caller can wait for the loops to end; if Start
        /// never ran, it yields nothing.
        /// </summary>
        public override IEnumerable<Task> Stop()
        {
            _cancellationTokenSource.Cancel();

            if (_started)
            {
                foreach (var task in _workerTasks)
                {
                    yield return task;
                }
            }
            _started = false;
        }


        private async Task WorkLoopSafe()
        {
            // Cancellation makes the wait throw; continue returns to this check, which then ends
            // the loop.
            while (!_cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    await _signalSemaphore.WaitAsync(_cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                    continue;
                }

                var reportChecksum = await DequeueReport();
                // Null means the lock wait timed out, the token was cancelled, or the item was
                // cancelled after its signal; the signal is spent either way.
                if (reportChecksum == null)
                {
                    continue;
                }

                try
                {
                    // Each report gets its own scope, so scoped components resolved for it are
                    // released when it finishes.
                    using (_container.BeginScope())
                    {
                        _container.Resolve<IOriginCoreContext>().SetJob();
                        await _container.Resolve<ReportProcessor>().Process(reportChecksum);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop carries on, so one failing report doesn't
                    // stop this worker.
                    _logger.Error(ex);
                    continue;
                }

            }
        }
    }
}
