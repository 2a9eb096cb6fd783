using System;

namespace Tallarel.nVision.Web.NSwag.Annotations
{
    /// <summary>
    /// Where an example value of a request model property is sent.
    /// </summary>
    public enum ExampleType
    {
        Query,
        Path
    }

    /// <summary>
    /// Example value of a request model property, for the API description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ApiExampleAttribute : Attribute
    {
        public ApiExampleAttribute(ExampleType exampleType, string example)
        {
            ExampleType = exampleType;
            Example = example;
        }

        public ExampleType ExampleType { get; }

        public string Example { get; }
    }
}
