/*
 * Flag set of active modules. Values start at 2, so no member has the value 0 or 1.
 */
using System;

namespace Tallarel.Core.Domain.Model.Utils.Settings;

[Flags]
public enum NVisionActiveModules
{
    BusinessView = 2,
    Helpdesk = 4,
    WebAccess = 8,
    SecurityDashboard = 16
}
