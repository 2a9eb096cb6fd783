/*
 * Compiles Razor template text into HtmlSafeTemplate classes and runs them against a model and a
 * translation service. The keyed Produce caches each compiled template under its key, so the
 * template text is read and compiled only on a miss; the other Produce compiles on every call.
 * CompileTemplate adds fixed namespace imports and assembly references, taken from the model
 * assembly's references and a list of named assemblies. Each is taken from the already loaded
 * assemblies by simple name or else loaded, and it is skipped when loading fails.
 */
using Tallarel.Core.Domain.Interface.Utils;

using RazorEngineCore;

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace Tallarel.Core.RazorTemplate
{
    public class TemplateEngine
    {
        private readonly RazorEngine _engine = new RazorEngine();


        /// <summary>
        /// Keyed by the caller's cache key only, so a later call with the same key reuses the first
        /// compiled template even if its getTemplate or TTemplateData differ.
        /// </summary>
        private readonly ConcurrentDictionary<string, IRazorEngineCompiledTemplate<HtmlSafeTemplate>> _templateCache = new ConcurrentDictionary<string, IRazorEngineCompiledTemplate<HtmlSafeTemplate>>();

        public string Produce<TTemplateData>(
            Func<string> getTemplate,
            string templateCacheKey,
            TTemplateData input,
            ITranslationService translationService
        )
        {
            // GetOrAdd may run the factory more than once when threads miss the same key together,
            // but only one compiled template is stored and returned.
            var compiledTemplate = _templateCache.GetOrAdd(
                templateCacheKey,
                key =>
                {
                    var templateString = ReadTemplateString<TTemplateData>(getTemplate);
                    return CompileTemplate(templateString, typeof(TTemplateData));
                });

            // The callback sets the translation service and the model before the template body
            // executes, and translate and Model lookups rely on both.
            return compiledTemplate.Run(
                instance =>
                {
                    instance.InitModel(translationService);
                    instance.Model = input;
                });
        }

        public string Produce<TTemplateData>(
            string templateString,
            TTemplateData input,
            ITranslationService translationService
        )
        {
            // Nothing is cached here, so each call pays the full compile cost.
            return CompileTemplate(templateString, typeof(TTemplateData))
                .Run(instance =>
                {
                    instance.Model = input;
                    instance.InitModel(translationService);
                });
        }

        private IRazorEngineCompiledTemplate<HtmlSafeTemplate> CompileTemplate(
            string templateString,
            Type modelType
        )
        {
            return _engine.Compile<HtmlSafeTemplate>(
                templateString,
                builder =>
                {
                    builder.AddUsing("System");
                    builder.AddUsing("System.Collections.Generic");
                    builder.AddUsing("Tallarel.Core.RazorTemplate");
                    builder.AddUsing("Tallarel.Helpdesk.Email");
                    builder.AddUsing("Tallarel.HelpDesk.Domain.Interface.Utils.Emails");
                    builder.AddUsing("Tallarel.Helpdesk.DomainModel.Users");
                    builder.AddUsing("Tallarel.Helpdesk.Email.TemplateProcessors");
                    builder.AddUsing("Tallarel.Helpdesk.Email.Templates.Absences.AbsenceAdded");
                    // --- MODEL ASSEMBLY REFERENCES ---
                    // This MUST happen BEFORE compile
                    var referencedAssemblies = modelType.Assembly.GetReferencedAssemblies();

                    foreach (var refAsm in referencedAssemblies)
                    {
                        try
                        {
                            // An already loaded assembly with the same simple name is used before
                            // Assembly.Load; version and culture are not compared.
                            var loaded = AppDomain.CurrentDomain
                                             .GetAssemblies()
                                             .FirstOrDefault(a => a.GetName().Name == refAsm.Name)
                                         ?? Assembly.Load(refAsm);

                            builder.AddAssemblyReference(loaded);
                        }
                        catch
                        {
                            // ignored — optional assemblies
                        }
                    }

                    // --- FORCE-LOAD ADDON / DOMAIN ASSEMBLIES ---
                    var forcedAssemblies = new[]
                    {
                        "Tallarel.Helpdesk.Email",
                        "Tallarel.BusinessView.Email",
                        "Tallarel.SecurityDashboard.Email",
                        "Tallarel.HelpDesk.Domain",
                        "Tallarel.Helpdesk.DomainModel"
                    };

                    // Named assemblies that cannot be loaded are skipped so the compile still
                    // proceeds, but templates using their types then fail to compile.
                    foreach (var asmName in forcedAssemblies)
                    {
                        try
                        {
                            var loaded = AppDomain.CurrentDomain
                                             .GetAssemblies()
                                             .FirstOrDefault(a => a.GetName().Name == asmName)
                                         ?? Assembly.Load(asmName);

                            if (loaded != null)
                            {
                                builder.AddAssemblyReference(loaded);
                            }
                        }
                        catch
                        {
                            // ignore when physically absent
                        }
                    }
                },
                default(System.Threading.CancellationToken)
            );
        }

        /// <summary>
        /// Called only from the cache factory, so an empty or null template throws before anything
        /// is cached under the key, and a later call retries.
        /// </summary>
        private static string ReadTemplateString<TTemplateData>(Func<string> getTemplate)
        {
            string templateString = getTemplate.Invoke();
            if (string.IsNullOrEmpty(templateString))
            {
                throw new InvalidOperationException(
                    "Template string empty for '" + typeof(TTemplateData).FullName + "'");
            }

            return templateString;
        }
    }
}
