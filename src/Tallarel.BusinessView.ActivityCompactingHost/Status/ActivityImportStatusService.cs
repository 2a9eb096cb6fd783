/*
 * Reports whether compacting has caught up to an import date by checking both raw activity queues
 * for rows that start before that date.
 */
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using System;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.BusinessView.ActivityCompactingHost.Status;

public class ActivityImportStatusService : IActivityImportStatusService
{
    private readonly IRawApplicationActivityRepository _rawApplicationActivityRepository;
    private readonly IRawWebsiteActivityRepository _rawWebsiteActivityRepository;

    public ActivityImportStatusService(IRawApplicationActivityRepository rawApplicationActivityRepository,
        IRawWebsiteActivityRepository rawWebsiteActivityRepository)
    {
        _rawApplicationActivityRepository = rawApplicationActivityRepository;
        _rawWebsiteActivityRepository = rawWebsiteActivityRepository;
    }

    public ActivityImportStatus CheckCompactingProgress(DateTime importDate)
    {
        // The date is cut to midnight, so raw rows from earlier days keep the status InProgress
        // while rows from the import day itself do not; AsNoTracking keeps these read-only checks
        // out of change tracking.
        var appActivityExists = _rawApplicationActivityRepository.GetAll().AsNoTracking().Any(r => r.StartOf < importDate.Date);
        var webActivityExists = _rawWebsiteActivityRepository.GetAll().AsNoTracking().Any(r => r.StartOf < importDate.Date);

        var compactingStatus = appActivityExists || webActivityExists
            ? ActivityImportStatus.InProgress
            : ActivityImportStatus.Completed;
        return compactingStatus;
    }
}
