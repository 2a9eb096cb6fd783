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
        /// <summary>
        /// Where a connection comes from, as the data context's origin extension reads it.
        /// </summary>
        Local = 3,
        Remote = 4,
        Web = 5,
    }
}
