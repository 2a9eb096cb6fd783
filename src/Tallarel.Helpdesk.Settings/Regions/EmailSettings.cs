/*
 * Holds the email region, which has only a domain string.
 */
namespace Tallarel.Helpdesk.Settings.Regions
{
    public class EmailSettings
    {
        public string Domain { get; set; }
    }
}
