/*
 * Adds the Helpdesk data context's default schema to the shared relational settings for
 * IRdbmsConfig consumers.
 */
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.DataContext;
using Tallarel.nVision.Web.Configuration;

namespace Tallarel.nVision.Web.Configuration.Helpdesk
{
    public class HdRdbmsConfig : RdbmsConfig, IRdbmsConfig
    {
        public string DefaultSchema => Tallarel.Helpdesk.DataContext.Config.DefaultSchema;
    }
}
