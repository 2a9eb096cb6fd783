/*
 * Supplies the one schema name under which the data context maps its tables and store functions.
 */
using System;

namespace Tallarel.SecurityDashboard.DataContext
{
    public class Config
    {
        public static String DefaultSchema
        {
            get
            {
                return "securitydashboard";
            }
        }
    }
}
