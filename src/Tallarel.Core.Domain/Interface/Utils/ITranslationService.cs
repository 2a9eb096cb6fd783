/*
 * Looks up one translation by key or all of them as a dictionary, asynchronously, and reports
 * whether any translations exist.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tallarel.Core.Domain.Interface.Utils;

public interface ITranslationService
{
    Task<string> GetTranslation(string key);

    Task<IDictionary<string, string>> GetTranslations();

    bool HasTranslations();
}
