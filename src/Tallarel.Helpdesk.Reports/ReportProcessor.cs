/*
 * Runs one stored report through its lifecycle, using the repository to stage status changes and
 * the unit of work to persist them. The builder is chosen by report type through the factory. Its
 * result is stored as JSON with type information, and completion is announced through SignalR with
 * a job origin. Each repository Update only stages changes, so every status step is followed by
 * its own SaveChangesAsync.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Report;

namespace Tallarel.Helpdesk.Reports
{
    public class ReportProcessor
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IReportBuilderFactory _reportBuilderFactory;
        private readonly IReportRepository _reportRepository;
        private readonly ISignalRContext _signalRContext;
        private readonly IUnitOfWork _unitOfWork;

        public ReportProcessor(
            IReportRepository reportRepository,
            IReportBuilderFactory reportBuilderFactory,
            ISignalRContext signalRContext,
            IUnitOfWork unitOfWork,
            IJsonObjectSerializer jsonObjectSerializer
        )
        {
            _reportRepository = reportRepository;
            _reportBuilderFactory = reportBuilderFactory;
            _signalRContext = signalRContext;
            _unitOfWork = unitOfWork;
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        /// <summary>
        /// Marks the report InProgress, builds it, then stores Finished with the result or Failed;
        /// clients get a ReportFinished event either way.
        /// </summary>
        public async Task Process(string reportCheckSum)
        {
            // GetAsync throws NotFoundException for an unknown checksum, before any status is
            // changed or saved.
            var report = await _reportRepository.GetAsync(reportCheckSum);

            _reportRepository.Update(new ReportUpdater
            {
                Id = report.CheckSum,
                ReportStatus = ReportStatus.InProgress
            });

            // Saved before building so the InProgress status is persisted while the possibly long
            // build runs.
            await _unitOfWork.SaveChangesAsync();

            try
            {
                // If the factory finds no builder or several builders, Single throws inside this
                // try. The report is then saved as Failed, just like a build error.
                var reportResult = _reportBuilderFactory.GetReportBuilder(report.ReportType).Process(report);
                // ReportRepository.Update rejects an empty ResultJson by throwing, which also
                // routes the report to the Failed path.
                _reportRepository.Update(new ReportUpdater
                {
                    Id = report.CheckSum,
                    ReportStatus = ReportStatus.Finished,
                    ResultJson = _jsonObjectSerializer.SerializeWithTypes(reportResult)
                });

                await _unitOfWork.SaveChangesAsync();
                // The event is raised only after the Finished state and result are saved, so a
                // client that reacts to it can load the stored result.
                _signalRContext.TrigerEvent(new ReportFinished(new Origin(OriginType.Job), report.CheckSum,
                    report.ReportStatus.ToString()));
            }
            catch (Exception)
            {
                _reportRepository.Update(new ReportUpdater
                {
                    Id = report.CheckSum,
                    ReportStatus = ReportStatus.Failed
                });
                await _unitOfWork.SaveChangesAsync();
                _signalRContext.TrigerEvent(new ReportFinished(new Origin(OriginType.Job), report.CheckSum,
                    report.ReportStatus.ToString()));
                // The rethrow keeps the original exception and stack trace, and it comes only
                // after Failed has been saved and clients notified.
                throw;
            }
        }
    }
}
