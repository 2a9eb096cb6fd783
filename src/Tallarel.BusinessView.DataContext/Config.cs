/*
 * Supplies the fixed schema name under which the BusinessView data model's tables are created.
 */
using Tallarel.Core.DataContext.Configuration;

namespace Tallarel.BusinessView.DataContext
{
    public class Config
    {
        public static string DefaultSchema
        {
            get
            {
                return "businessview";
            }
        }

    }
}
