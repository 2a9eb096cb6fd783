namespace Tallarel.Helpdesk.JsonSerialization
{
    /// <summary>
    /// JSON of the stored reports: their results are kept with type names, so that they read back
    /// as the result type they were; what the REST API hands out carries no type names.
    /// </summary>
    public interface IJsonObjectSerializer
    {
        /// <summary>
        /// JSON with the .NET type name of each object ("$type"), for storing.
        /// </summary>
        string SerializeWithTypes(object value);

        /// <summary>
        /// Reads JSON into T, or into the type the JSON names where it names one.
        /// </summary>
        T Deserialize<T>(string json);

        /// <summary>
        /// JSON for the REST API: camelCase names, no type names.
        /// </summary>
        string SerializeClean(object value);

        /// <summary>
        /// As SerializeClean, but properties without a value are left out.
        /// </summary>
        string SerializeCleanWithoutIgnoredProperties(object value);

        /// <summary>
        /// The same serializer, writing dates of its clean JSON in the given format.
        /// </summary>
        IJsonObjectSerializer WithDateFormat(string dateFormat);
    }
}
