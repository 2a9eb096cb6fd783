/*
 * Loads email template HTML from disk under the configured templates root, in a folder named after
 * the culture and a file named after the resource. A missing or empty file is an error.
 */
using System.IO;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.Email.Configuration;

namespace Tallarel.Helpdesk.Email.Templates.Helpers
{
    public class ResourceAccessor: IResourceAccessor
    {
        private readonly IEmailConfiguration _config;

        public ResourceAccessor( IEmailConfiguration config )
        {
            _config = config;
        }

        public string ReadResource ( Culture culture, string resourceName )
        {
            // The culture's string form is lowercased for the folder name. For example, "EN" and
            // resource "TICKET_CREATED" give root/en/TICKET_CREATED.html.
            var path = Path.Combine(_config.EmailTemplatesPath, culture.ToString().ToLower(), resourceName + ".html");

            if (!File.Exists(path))
                throw new FileNotFoundException("Template file does not exist.", path);

            var text = File.ReadAllText(path);

            // An empty file is rejected so that a blank template cannot produce a blank email.
            if ( string.IsNullOrEmpty( text ) )
                throw new System.InvalidOperationException(string.Format("Template is null or empty. [{0}]", resourceName));

            return text;
        }
    }
}
