namespace Tallarel.Interoperability.DomainModel
{
    public enum OriginType
    {
        /// <summary>
        /// Values are explicit; keep them fixed if they are stored or compared as integers.
        /// </summary>
        NVision = 0,
        UserMerging = 1,
        Job = 2,
    }
}
