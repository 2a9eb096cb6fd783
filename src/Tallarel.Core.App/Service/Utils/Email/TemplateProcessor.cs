/*
 * Renders Razor email templates with a translation service for the requested culture. Produce
 * reads the template from an HTML file under the configured templates path. It tries the culture
 * folder, then the templates root, then the same lookup for English. ProduceCustom renders
 * template text that the caller supplies.
 */
using System;
using System.IO;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.RazorTemplate;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.App.Service.Utils.Email
{
    public class TemplateProcessor : ITemplateProcessor
    {
        private readonly ICoreModuleConfig _config;
        private readonly TemplateEngine _razor;
        private readonly ITranslationServiceProvider _translationServiceProvider;

        public TemplateProcessor(ICoreModuleConfig config, TemplateEngine razor, ITranslationServiceProvider translationServiceProvider)
        {
            _config = config;
            _razor = razor;
            _translationServiceProvider = translationServiceProvider;
        }

        public string Produce<TTemplateData>(Culture culture, string resourceName, TTemplateData input)
        {
            try
            {
                // The file is read only through the callback, so TemplateEngine decides when to
                // read it; the name passed with it joins resource name and culture, giving each
                // culture of a template its own name.
                return _razor.Produce(() => ReadResource(culture, resourceName), resourceName + culture.ToString(), input, _translationServiceProvider.GetTranslationService(culture));
            }
            catch (Exception ex)
            {
                // Any failure, whether from file reading or rendering, is rethrown with the
                // resolved template path in the message and the original as inner exception.
                throw new Exception("Errors in " + getPath(culture, resourceName) + ": ", ex);
            }
        }

        public string ProduceCustom<TTemplateData>(Culture culture, string customTemplateContent, TTemplateData input)
        {
            return _razor.Produce(customTemplateContent, input, _translationServiceProvider.GetTranslationService(culture));
        }

        /// <summary>
        /// For culture En and "Orders\Created" it tries
        /// &lt;base&gt;/&lt;EmailTemplatesPath&gt;/en/Orders/Created.html, then
        /// &lt;base&gt;/&lt;EmailTemplatesPath&gt;/Orders/Created.html. Another culture that finds
        /// neither repeats this for En, and for En the root path is returned even when no file
        /// exists there.
        /// </summary>
        private string getPath(Culture culture, string resourceName)
        {
            // Template names separate their folders with a backslash.
            resourceName = resourceName.Replace('\\', Path.DirectorySeparatorChar);

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _config.EmailTemplatesPath, culture.ToString().ToLower(), resourceName + ".html");

            if (!File.Exists(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _config.EmailTemplatesPath, resourceName + ".html");
            }

            // The recursion is at most one level deep because the call for En does not recurse
            // again.
            if(!File.Exists(path) && culture != Culture.En)
            {
                return getPath(Culture.En, resourceName);
            }

            return path;
        }

        private string ReadResource(Culture culture, string resourceName)
        {
            string content = File.ReadAllText(getPath(culture, resourceName));
            
            if (string.IsNullOrEmpty(content))
            {
                throw new InvalidOperationException("Template is null or empty. [" + resourceName + "]");
            }

            return content;
        }
    }
}
