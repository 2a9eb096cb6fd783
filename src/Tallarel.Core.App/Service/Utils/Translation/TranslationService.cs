/*
 * Loads a culture's translations on first use from a JSON file mapping keys to strings and keeps
 * them in memory. GetTranslation looks a key up in this culture, then in English for other
 * cultures, and throws KeyNotFoundException when neither has it. HasTranslations checks that the
 * file exists without reading it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.nVision.Web.DomainCore;
using System.Text.Json;
using Tallarel.Core.App.Helper.Utils;

namespace Tallarel.Core.App.Service.Utils.Translation
{
    public class TranslationService : ITranslationService
    {

        private readonly Culture _culture;
        private readonly ICoreModuleConfig _coreModuleConfig;
        private IDictionary<string, string> _translationsDictionary;
        private IDictionary<string, string> _translationsDictionaryEn;

        public TranslationService(Culture culture, ICoreModuleConfig coreModuleConfig)
        {
            _culture = culture;
            _coreModuleConfig = coreModuleConfig;
        }

        public async Task<string> GetTranslation(string key)
        {
            string value;
            if ((await GetTranslations()).TryGetValue(key, out value))
            {
                return value;
            }

            if (_culture != Culture.En)
            {
                // The English dictionary comes from a separate TranslationService; it is loaded
                // once per instance and kept here.
                _translationsDictionaryEn = _translationsDictionaryEn ??
                                            await new TranslationService(Culture.En, _coreModuleConfig)
                                                    .GetTranslations();

                if (_translationsDictionaryEn.TryGetValue(key, out value))
                {
                    return value;
                }
            }

            // For En there is no fallback, so a missing key throws at once.
            throw new KeyNotFoundException("Translations doesn't contain " + key);
        }

        public async Task<IDictionary<string, string>> GetTranslations()
        {
            // The file is read once; later calls return the same dictionary, so edits to the file
            // are not seen by this instance.
            if (_translationsDictionary == null)
            {
                using (StreamReader reader = new StreamReader(TranslationFile, Encoding.UTF8))
                {
                    _translationsDictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(await reader.ReadToEndAsync());
                }
            }

            return _translationsDictionary;
        }

        public string TranslationFile
        {
            get
            {
                // The path is <TranslationsDirectoryPath>/<culture folder from
                // ToEnumMemberString>/<TranslationFileName>.
                return Path.Combine(
                    _coreModuleConfig.TranslationsDirectoryPath,
                    _culture.ToEnumMemberString(), _coreModuleConfig.TranslationFileName);
            }
        }

        public bool HasTranslations()
        {
            return File.Exists(TranslationFile);
        }

    }
}
