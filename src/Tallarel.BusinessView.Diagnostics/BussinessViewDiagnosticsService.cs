/*
 * Reports diagnostic counts from two dependencies. The events persistence context supplies bus
 * events and handler events, and this class reduces each set to totals. The raw activity service
 * supplies processing status for application and website activity records. The two event methods
 * share the same aggregation pattern. The raw activity method only copies the service's two
 * results into one combined object, so its behaviour on empty data depends on that service.
 */
using System;
using System.Data.Entity;
using System.Linq;

using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.Domain.Interface.RawActivity;

namespace Tallarel.BusinessView.Diagnostics
{
    public class BussinessViewDiagnosticsService : IBussinessViewDiagnosticsService
    {
        /// <summary>
        /// Typed with handler event and handler group models, and read through its BusEvents and
        /// HandlerEvents sets.
        /// </summary>
        private readonly IEventsPersistenceContext<HandlerEvent, HandlerGroup>
            _eventsPersistenceContext;
        private readonly IRawActivityService _rawActivityService;

        public BussinessViewDiagnosticsService(
            IRawActivityService rawActivityService,
            IEventsPersistenceContext<HandlerEvent, HandlerGroup> eventsPersistenceContext
        )
        {
            _rawActivityService = rawActivityService;
            _eventsPersistenceContext = eventsPersistenceContext;
        }

        /// <summary>
        /// Maps each event to 0/1 flags and groups every row under the constant key 1, so a single
        /// group holds all rows and one pass gives the count and both sums. With 3 events, 2
        /// handled and 1 carrying an exception, the result is Total 3, Handled 2, Failed 1. A row
        /// can count as both handled and failed. With no events there is no group, and
        /// FirstOrDefault returns null, so callers must handle a null result.
        /// </summary>
        public ProcessingStatus GetEventBusStatus()
        {
            return _eventsPersistenceContext.BusEvents.Select(
                x =>
                    new
                    {
                        Handled = x.Handled ? 1 : 0,
                        Failed = (x.Exception != null ? 1 : 0)
                    }
                ).GroupBy(
                    x => 1)
                .Select(
                    g =>
                            new
                            ProcessingStatus
                            {
                                Total = g.Count(),
                                Failed = g.Sum(a => a.Failed),
                                Handled = g.Sum(a => a.Handled),
                            }
                ).FirstOrDefault();
        }

        /// <summary>
        /// Same aggregation as GetEventBusStatus, applied to handler events; it also returns null
        /// when there are no handler events.
        /// </summary>
        public ProcessingStatus GetEventHandlersProcessing()
        {
            return _eventsPersistenceContext.HandlerEvents.Select(
                x =>
                    new
                    {
                        Handled = x.Handled ? 1 : 0,
                        Failed = (x.Exception != null ? 1 : 0)
                    }
                ).GroupBy(
                    x => 1)
                .Select(
                    g =>
                            new
                            ProcessingStatus
                            {
                                Total = g.Count(),
                                Failed = g.Sum(
                                    a => a.Failed),
                                Handled = g.Sum(
                                    a => a.Handled),
                            }
                ).FirstOrDefault();
        }

        public RawUserActivityProcessingStatus
            GetRawUserActivityProcessingStatus()
        {
            // Qualified by namespace because this domain type shares its name with the Diagnostics
            // ProcessingStatus returned by the event methods.
            Domain.Model.RawActivity.ProcessingStatus applicationProcessingStatus =
                _rawActivityService.GetApplicationProcessingStatus();
            Domain.Model.RawActivity.ProcessingStatus websiteProcessingStatus =
                _rawActivityService.GetWebsiteProcessingStatus();
            // Copies minimum id, maximum id and unprocessed total for each source into one flat
            // object, with the application fields first and then the website fields.
            return new RawUserActivityProcessingStatus
            {
                ApplicationActivityRecordsMinId = 
                    applicationProcessingStatus.MinId,
                ApplicationActivityRecordsMaxId =
                    applicationProcessingStatus.MaxId,
                ApplicationActivityRecordsUnprocessedCount = 
                    applicationProcessingStatus.TotalRecordsUnprocessed,

                WebsiteActivityRecordsMinId = 
                    websiteProcessingStatus.MinId,
                WebsiteActivityRecordsMaxId =
                    websiteProcessingStatus.MaxId,
                WebsiteActivityRecordsUnprocessedCount = 
                    websiteProcessingStatus.TotalRecordsUnprocessed
            };
        }

    }
}
