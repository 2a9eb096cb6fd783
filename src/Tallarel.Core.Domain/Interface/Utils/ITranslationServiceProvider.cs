/*
 * Gives a translation service for a given culture, or through an overload that takes no culture.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Domain.Interface.Utils;

public interface ITranslationServiceProvider
{
    ITranslationService GetTranslationService(Culture culture);

    ITranslationService GetTranslationService();
}
