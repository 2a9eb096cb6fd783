/*
 * Bit flags, so one result can combine OK with UserMergedAndResolved; test them with HasFlag.
 */
using System;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing
{
    [Flags]
    public enum ActivityValidationResult
    {
        OK = 1 << 0,
        UserInvalid = 1 << 1,
        UserMergedAndResolved = 1 << 2,
        DateOutOfRange = 1 << 3,
    }
}
