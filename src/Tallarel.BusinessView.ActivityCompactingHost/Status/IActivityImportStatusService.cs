/*
 * Reports compacting progress for an import date; the status codes are fixed explicit values.
 */
using System;

namespace Tallarel.BusinessView.ActivityCompactingHost.Status
{
    public enum ActivityImportStatus
    {
        InProgress = 2002,
        Completed = 2000,
    }

    public interface IActivityImportStatusService
    {
        ActivityImportStatus CheckCompactingProgress(DateTime importDate);
    }
}
