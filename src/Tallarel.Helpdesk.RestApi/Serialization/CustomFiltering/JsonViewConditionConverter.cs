/*
 * Deserializes custom-filter view conditions, whose concrete class depends on the "subject"
 * property rather than on a type name. ReadJson buffers the JSON object, and Create parses the
 * subject. CreateViewConditionObject then picks a generic condition class that fixes the operator
 * enum and the argument type for that subject, and the serializer populates it. The static factory
 * is internal so that JsonViewConditionArrayConverter can reuse it for lists.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.CustomFiltering
{
    public class JsonViewConditionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(NewBaseViewCondition);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jsonObject = JObject.Load(reader);
            object target = Create(jsonObject);
            // Populate reads from a fresh reader over the buffered object, because the original
            // reader has already moved past it.
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }


        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        protected virtual object Create(JObject jsonObject)
        {
            // Enum.Parse ignores case, so "status" and "Status" both give Subject.Status. An
            // unknown name throws ArgumentException. A numeric string such as "99" parses to that
            // value even when no member has it, and then reaches the default branch.
            var subject = (Subject)Enum.Parse(typeof(Subject), jsonObject["subject"].ToString(), true);
            return CreateViewConditionObject(subject);
        }

        internal static NewBaseViewCondition CreateViewConditionObject(Subject subject)
        {
            // Each case fixes the operator enum and the argument type. For example, Priority and
            // Category use Guid arguments, while Requester, Assignee and the group subjects use
            // int.
            switch (subject)
            {
                case Subject.DisplayId:
                    return new NewViewConditionSingleArgument<DisplayIdOperator, int>();
                case Subject.Status:
                    return new NewViewConditionMultipleArguments<StatusOperator, TicketStatus>();
                case Subject.Priority:
                    return new NewViewConditionMultipleArguments<PriorityOperator, Guid>();
                case Subject.Subject:
                    return new NewViewConditionSingleArgument<SubjectOperator, string>();
                case Subject.Category:
                    return new NewViewConditionMultipleArguments<CategoryOperator, Guid>();
                // CreationDate and LastUpdate share DateOperator with an object argument, so the
                // argument's JSON form is not constrained here.
                case Subject.CreationDate:
                    return new NewViewConditionSingleArgument<DateOperator, object>();
                case Subject.Requester:
                    return new NewViewConditionMultipleArguments<RequesterOperator, int>();
                case Subject.Assignee:
                    return new NewViewConditionMultipleArguments<AssigneeOperator, int>();
                case Subject.RelatedDevice:
                    return new NewViewConditionMultipleArguments<RelatedDeviceOperator, int>();
                case Subject.RelatedDeviceDepartment:
                    return new NewViewConditionMultipleArguments<RelatedDeviceDepartmentOperator, int>();
                case Subject.LastUpdate:
                    return new NewViewConditionSingleArgument<DateOperator, object>();
                case Subject.Watched:
                    // The watched condition carries no operator or argument.
                    return new NewEmptyViewCondition();
                // AssigneeGroup and RequesterGroup build the same class; only the subject tells
                // them apart.
                case Subject.AssigneeGroup:
                    return new NewViewConditionMultipleArguments<UserGroupOperator, int>();
                case Subject.RequesterGroup:
                    return new NewViewConditionMultipleArguments<UserGroupOperator, int>();
                case Subject.ApprovalPath:
                    return new NewViewConditionMultipleArguments<ApprovalPathOperator, int>();
                default:
                    // Reached by any Subject value without a case, including one parsed from a
                    // number.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
