using System;

namespace Tallarel.Helpdesk.RestApi.Presentation.Attributes
{
    /// <summary>
    /// Names the domain type that the marked presenter presents.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PresenterAttribute : Attribute
    {
        public PresenterAttribute(Type presentableType)
        {
            PresentableType = presentableType;
        }

        public Type PresentableType { get; }
    }
}
