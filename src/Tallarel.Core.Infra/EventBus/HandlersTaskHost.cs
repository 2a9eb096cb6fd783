/*
 * Processes stored events in two tiers. The inherited main loop asks the engine which handler
 * groups have pending work and signals each of those groups' workers. Each value of THandlerGroup
 * gets its own worker running WorkLoopSafeForHandler, which keeps processing that group's handler
 * events. Every processing pass, in either tier, opens a fresh bootstrapper scope and persistence
 * context. Start launches the main loop before the workers, and Stop cancels the main loop before
 * stopping the workers. StartEventProcessing is the outside trigger that wakes the main loop.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Internals;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Modules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.Core.Infra.EventBus
{
    public class HandlersTaskHost<THandlerEvent, THandlerGroup> : Helper.TaskHostDisposableWithGlobalSignal, IEventBusSignal
        where THandlerEvent : HandlerEvent<THandlerGroup>, new()
        where THandlerGroup : Enum
    {
        private readonly IBootstrapper<THandlerEvent, THandlerGroup> _bootstrapper;
        private readonly IEventBusConfig _config;
        /// <summary>
        /// One worker per enum value, keyed by group. It is filled once in the constructor and
        /// never changed, which is what lets Work index it directly.
        /// </summary>
        private readonly IDictionary<THandlerGroup, TaskInfo<THandlerGroup>> _handlerProcessors;
        private readonly HandlersTaskEngine<THandlerEvent, THandlerGroup> _handlersEngine;
        private readonly ILogger _logger;

        /// <summary>
        /// The signal name includes the module id, so hosts of different modules use different
        /// names.
        /// </summary>
        public HandlersTaskHost(
            IBootstrapper<THandlerEvent, THandlerGroup> bootstrapper,
            IEventBusConfig config,
            ILoggerFactory loggerFactory,
            Domain.Interface.EventBus.IDomainEventSerializer serializer,
            IModuleInfo moduleInfo
        ) : base($"Tallarel.nVision.Web.{moduleInfo.ModuleId}.EventBusSemaphore")
        {
            _bootstrapper = bootstrapper;
            _config = config;
            _logger = loggerFactory.Get("EventBus");
            _handlersEngine = new HandlersTaskEngine<THandlerEvent, THandlerGroup>(_bootstrapper, _logger, serializer);
            // Enum.GetValues also returns alias members. Two names sharing one value would give
            // ToDictionary a duplicate key, and it would throw.
            List<THandlerGroup> groupList = Enum.GetValues(typeof(THandlerGroup)).Cast<THandlerGroup>().ToList();

            _handlerProcessors = groupList.Select(group => new TaskInfo<THandlerGroup>(group)).ToDictionary(info => info.Group);
        }

        /// <summary>
        /// Reports running while the main loop or any group worker has not yet exited, so shutdown
        /// waiting lasts until the last worker ends.
        /// </summary>
        public override bool IsRunning
        {
            get
            {
                if (base.IsRunning) { return true; }

                return _handlerProcessors.Any((x => x.Value.IsRunning));
            }
        }

        /// <summary>
        /// The config value is in milliseconds, so 5000 gives five seconds. The base loop throws if
        /// this is zero.
        /// </summary>
        public override TimeSpan WaitTimeout => TimeSpan.FromMilliseconds(_config.WaitTimeout);

        public override void Start()
        {
            base.Start();

            foreach (KeyValuePair<THandlerGroup, TaskInfo<THandlerGroup>> pair in _handlerProcessors)
            {
                pair.Value.Start(WorkLoopSafeForHandler);
            }
        }


        /// <summary>
        /// This is a lazy iterator, so nothing stops until it is enumerated. The main loop is
        /// cancelled and its task yielded first. The workers are told to stop only once the caller
        /// moves past that task, and then each worker task is yielded.
        /// </summary>
        public override IEnumerable<Task> Stop()
        {
            foreach (Task task in base.Stop())
            {
                yield return task;
            }

            foreach (KeyValuePair<THandlerGroup, TaskInfo<THandlerGroup>> processor in _handlerProcessors)
            {
                processor.Value.Stop();
            }

            foreach (var info in _handlerProcessors)
            {
                yield return info.Value.Worker;
            }
        }

        /// <summary>
        /// Returning true makes the base loop call Work again at once. The signals only wake the
        /// named group workers early.
        /// </summary>
        public override async Task<bool> Work()
        {
            (bool ProcessorExitWorkLoop, THandlerGroup[]? processors) = await GenerateEventHandlers();

            // Null means no group needs waking.
            if (processors is not null)
            {
                foreach (THandlerGroup group in processors)
                {
                    _handlerProcessors[group].Signal();
                }
            }

            return ProcessorExitWorkLoop;
        }

        protected override void PostWorkLoop()
        {
            _logger.Info($"{typeof(THandlerGroup).Name} : Shutting down EventDistributionThread");
        }

        protected override void Exception(Exception ex)
        {
            _logger.Fatal(ex, $"Error in {typeof(THandlerGroup).Name} main EventsBrokerThread. ThreadIsRunning={IsRunning}");
        }

        /// <summary>
        /// The using declarations dispose the scope and the context when the method ends, which is
        /// only after the awaited engine call finishes.
        /// </summary>
        private async Task<(bool ProcessorExitWorkLoop, THandlerGroup[]? processors)> GenerateEventHandlers()
        {
            using IDisposable scope = _bootstrapper.BeginScope();
            using IEventsPersistenceContext<THandlerEvent, THandlerGroup> context = _bootstrapper.CreateEventsPersistenceContext();

            return await _handlersEngine.TryProcessEvent(context);
        }

        private async Task<bool> ProcessEventHandlers(THandlerGroup group)
        {
            using IDisposable scope = _bootstrapper.BeginScope();
            using IEventsPersistenceContext<THandlerEvent, THandlerGroup> context = _bootstrapper.CreateEventsPersistenceContext();

            return await _handlersEngine.TryProcessHandlerEvent(context, group);
        }

        /// <summary>
        /// The inner try keeps one failed pass from ending the worker. The worker sleeps only when
        /// a pass processed nothing, so it loops straight back while work remains.
        /// </summary>
        private async Task WorkLoopSafeForHandler(THandlerGroup group, ITaskInfo taskInfo)
        {
            try
            {
                while (taskInfo.IsRunning)
                {
                    bool processedAny = false;

                    try
                    {
                        processedAny = await ProcessEventHandlers(group);
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception ex)
                    {
                        _logger.Fatal(ex, $"Error in {typeof(THandlerGroup).Name} main WorkLoopSafe. ThreadIsRunning({group})={taskInfo.IsRunning}");
                    }

                    if (!processedAny && taskInfo.IsRunning)
                    {
                        // This wait sits outside the inner try. A cancellation raised here reaches
                        // the outer catch and ends the worker. The raw config number is passed
                        // here, not the TimeSpan property.
                        await taskInfo.Wait(_config.WaitTimeout, CancellationToken);
                    }
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                _logger.Fatal(ex, $"Critical error in {typeof(THandlerGroup).Name} main WorkLoopSafe. ThreadIsRunning({group})={taskInfo.IsRunning}");
            }

            // Logged however the loop ended, whether normally, by cancellation or after a critical
            // error.
            _logger.Info($"{typeof(THandlerGroup).Name}: Shutting down {group} Thread");
        }

        /// <summary>
        /// Wakes the main loop so it checks for new events before its timeout.
        /// </summary>
        public void StartEventProcessing()
        {
            Signal();
        }
    }
}
