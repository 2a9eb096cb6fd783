namespace Tallarel.BusinessView.IconsImporter
{
    /// <summary>
    ///     Takes icons from nVision database and copy them to Business View database
    /// </summary>
    public interface IIconImporter
    {
        /// <summary>
        ///     Takes icons from nVision database and copy them to Business View database
        /// </summary>
        void FromNVision();
    }
}
