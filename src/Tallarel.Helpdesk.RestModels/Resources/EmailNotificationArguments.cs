/*
 * Describes email receivers as a small class hierarchy. Each subclass presets the Type string that
 * names its kind, and the address and user kinds also carry a Value list of recipients.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    /// <summary>
    /// Type is abstract, so every subclass must override it; the overrides here seed a default
    /// string but stay settable.
    /// </summary>
    public abstract class BaseEmailNotificationArgument
    {
        public abstract string Type { get; set; }
    }

    public class ToAddressesEmailNotificationArgument : BaseEmailNotificationArgument
    {
        public override string Type { get; set; } = "ToAddresses";

        public IEnumerable<string> Value { get; set; }
    }

    public class ToAssigneeEmailNotificationArgument : BaseEmailNotificationArgument
    {
        public override string Type { get; set; } = "ToAssignee";
    }

    public class ToRequesterEmailNotificationArgument : BaseEmailNotificationArgument
    {
        public override string Type { get; set; } = "ToRequester";
    }

    public class ToUsersEmailNotificationArgument<T> : BaseEmailNotificationArgument
    {
        public override string Type { get; set; } = "ToUsers";
        
        public IEnumerable<T> Value { get; set; }
    }
}
