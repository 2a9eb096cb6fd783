namespace Tallarel.Helpdesk.DomainModel.Articles
{
    /// <summary>
    /// The status of an <see cref="Article"/>.
    /// </summary>
    public enum ArticleStatus
    {
        /// <summary>
        /// The default value, 0, is Draft.
        /// </summary>
        Draft,
        Published,
        Internal
    }
}
