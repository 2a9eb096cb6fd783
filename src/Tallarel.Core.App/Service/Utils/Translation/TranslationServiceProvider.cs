/*
 * Hands out one TranslationService per culture, created on the first request and kept so that its
 * loaded translations are reused. The overload without a culture uses the configured language
 * after Convert.
 */
using Tallarel.Core.Domain.Interface.Utils;
using System.Collections.Specialized;
using Tallarel.Core.Domain.Model.Utils;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.App.Service.Utils.Translation
{
    public class TranslationServiceProvider : ITranslationServiceProvider
    {
        private readonly ICoreModuleConfig _coreModuleConfig;
        private readonly ListDictionary _cache = new ListDictionary();

        public TranslationServiceProvider(ICoreModuleConfig coreModuleConfig)
        {
            _coreModuleConfig = coreModuleConfig;
        }

        public ITranslationService GetTranslationService(Culture culture)
        {
            // Locking the cache makes the check and the add one step, so concurrent first requests
            // for a culture get the same instance; enum keys compare by value.
            lock (_cache)
            {
                if (_cache.Contains(culture))
                {
                    return (ITranslationService)_cache[culture];
                }

                TranslationService service = new TranslationService(culture, _coreModuleConfig);
                _cache.Add(culture, service);
                return service;
            }
        }
        
        public ITranslationService GetTranslationService()
        {
            return GetTranslationService(_coreModuleConfig.Language.Convert());
        }
    }
}
