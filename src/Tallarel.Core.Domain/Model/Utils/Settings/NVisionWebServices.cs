/*
 * Web services numbered with powers of two from 1 to 8.
 */
namespace Tallarel.Core.Domain.Model.Utils.Settings;

public enum NVisionWebServices
{
    Service = 1,
    BusinessView = 2,
    Helpdesk = 4,
    SecurityDashboard = 8
}
