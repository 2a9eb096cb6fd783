namespace Tallarel.nVision.Web.DomainCore
{
    /// <summary>
    /// A text search request: Fields holds the phrase per searchable field (empty fields are
    /// skipped by the filters), CaseSensitive chooses exact or lowered comparison.
    /// </summary>
    public class TextSearchSettings<TFields>
    {
        public TFields Fields { get; set; }

        public bool CaseSensitive { get; set; }
    }
}
