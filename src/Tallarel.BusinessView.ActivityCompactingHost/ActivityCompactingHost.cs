/*
 * Runs a background worker thread that keeps draining queued raw application and website activity
 * into compacted form. Each pass of the loop takes the activity access lock. It then compacts one
 * application batch and one website batch, each in its own container scope marked as a job, and
 * releases the lock before any sleep. A batch goes to the matching compacting service, is removed
 * from the raw repository and is saved through the scope's unit of work. Start launches the
 * thread, and Stop requests cancellation, which the loop checks at the top of each pass and
 * between the two batches.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Compacting;
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.BusinessView.Utils;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.nVision.Web.DomainCore.Logging;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Tallarel.BusinessView.ActivityCompactingHost;

public class ActivityCompactingHost : HostDisposable, IActivityCompactingHost
{
    private readonly IActivityAccessLockManager _activityAccessLockManager;
    /// <summary>
    /// Shared stop signal that IsRunning, the worker loop and Stop all use; nothing resets it, so
    /// once cancelled IsRunning stays false.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly Thread _compactorApplicationThread;
    private readonly IWindsorContainer _container;
    private readonly ILogger _logger;

    public ActivityCompactingHost(IWindsorContainer container, ILoggerFactory loggerFactory,
        IActivityAccessLockManager activityAccessLockManager)
    {
        _container = container;
        _logger = loggerFactory.Get<ActivityCompactingHost>();
        _compactorApplicationThread = new Thread(this.CompactingApplication_DoWork);
        _cancellationTokenSource = new CancellationTokenSource();
        _activityAccessLockManager = activityAccessLockManager;
    }

    public override bool IsRunning => !_cancellationTokenSource.IsCancellationRequested;

    public override void Start()
    {
        _compactorApplicationThread.Start();
        _logger.Info("[Business View Activity Compacting Host] started.");
    }

    /// <summary>
    /// Compacts one application batch inside the caller's scope and returns its size, or 0 when the
    /// queue is empty, in which case nothing is saved; exceptions propagate to the worker loop.
    /// </summary>
    private int CompactApps()
    {
        var unitOfWork = _container.Resolve<IUnitOfWork>();
        var repository = _container.Resolve<IRawApplicationActivityRepository>();

        // Timing starts before the fetch, so the reported rate covers fetching, compacting and
        // removal but not SaveChanges.
        var stopwatch = Stopwatch.StartNew();
        var applicationActivities = repository.TakeNextBatch().ToList();
        var compacting = _container.Resolve<IApplicationActivityBatchCompactingService>();
        if (applicationActivities.Any())
        {
            compacting.ProcessBatch(applicationActivities);
            // Processed rows are removed before the single SaveChanges below, so one call saves
            // both the compacting changes and the removal.
            repository.RemoveRange(applicationActivities);
            ShowProcessingRate("Applications", ConsoleColor.DarkYellow, applicationActivities.Count, stopwatch.ElapsedMilliseconds);
            unitOfWork.SaveChanges();
        }

        return applicationActivities.Count;
    }

    private void CompactingApplication_DoWork()
    {
        // Counts consecutive failed passes to choose the retry delay; any clean pass resets it.
        int failed = 0;
        while (!_cancellationTokenSource.IsCancellationRequested)
        {
            var appProcessed = 0;
            var webProcessed = 0;

            var compact = false;

            // Compacting runs only while this lock is held; when it is not obtained the pass does
            // nothing and the loop starts over.
            var activityAccessible = _activityAccessLockManager.WaitOne(skipCheckingPendingMigrations: false);
            if (activityAccessible)
            {
                try
                {
                    // Each batch gets its own scope, so the website batch resolves its own unit of
                    // work and repositories; SetJob runs before any of them is resolved.
                    using (_container.BeginScope())
                    {
                        _container.Resolve<IOriginCoreContext>().SetJob();
                        try
                        {

                            appProcessed = CompactApps();
                        }
                        catch (Exception ex)
                        {
                            // An error is logged and marks the pass as failed instead of ending
                            // the thread; the website batch still runs.
                            compact = true;
                            _logger.Error(ex, "CompactApps error");
                        }

                    }

                    // Stops between the two batches; the break still passes through finally, so
                    // the lock is released.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                    using (_container.BeginScope())
                    {
                        _container.Resolve<IOriginCoreContext>().SetJob();
                        try
                        {
                            webProcessed = CompactWebs();
                        }
                        catch (Exception ex)
                        {
                            compact = true;
                            _logger.Error(ex, "CompactWebs error");
                        }

                    }
                }
                finally
                {
                    _activityAccessLockManager.Release();
                }

                // Backoff by the number of consecutive failures before this pass: up to 10 waits 1
                // s, 11 to 100 waits 5 s, and above 100 waits 20 s and then 5 s more, so failed =
                // 101 sleeps 25 s and becomes 102.
                if (compact)
                {
                    // need to sleep a while for next retry
                    if (failed > 100)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(20));
                    }
                    if (failed > 10)
                    {
                        failed += 1;
                        Thread.Sleep(TimeSpan.FromSeconds(5));
                    }
                    else
                    {
                        failed += 1;
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                    }

                }
                else
                {
                    failed = 0;
                    // After a clean pass, waits 1 s when either queue came back empty; the next
                    // pass starts at once only when both batches returned rows.
                    if (appProcessed == 0 || webProcessed == 0)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                }
            }
        }

        _logger.Info("[Business View Activity Compacting Host] stopped.");
    }

    private int CompactWebs()
    {
        var unitOfWork = _container.Resolve<IUnitOfWork>();
        var repository = _container.Resolve<IRawWebsiteActivityRepository>();
        var compacting = _container.Resolve<IWebsiteActivityBatchCompactingService>();

        var stopwatch = Stopwatch.StartNew();
        var webActivities = repository.TakeNextBatch().ToList();
        if (webActivities.Any())
        {
            compacting.ProcessBatch(webActivities);
            repository.RemoveRange(webActivities);
            ShowProcessingRate("Websites", ConsoleColor.DarkGreen, webActivities.Count, stopwatch.ElapsedMilliseconds);
            unitOfWork.SaveChanges();
        }

        return webActivities.Count;
    }

    /// <summary>
    /// Rate is records per second, so 500 records in 250 ms gives 500 * 1000 / 250 = 2000; Math.Max
    /// turns a 0 ms batch into a division by 1.
    /// </summary>
    private void ShowProcessingRate(string name, ConsoleColor color, int recordsProcessed, long time)
    {
        Console.BackgroundColor = color;
        Console.WriteLine($"{name} processing rate: {(decimal)recordsProcessed * 1000 / Math.Max(time, 1)} records/s  {recordsProcessed} in {time} ms.");
        Console.BackgroundColor = ConsoleColor.Black;
    }

    /// <summary>
    /// An iterator, so Cancel runs only once the caller starts enumerating; the caller gets the
    /// worker thread to wait on, and that thread ends after its current pass.
    /// </summary>
    public override IEnumerable<Thread> Stop()
    {
        _logger.Info("[Business View Activity Compacting Host] waiting for completing tasks...");
        _cancellationTokenSource.Cancel();
        yield return _compactorApplicationThread;
    }
}
