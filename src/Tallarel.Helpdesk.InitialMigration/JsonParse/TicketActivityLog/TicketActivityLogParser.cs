/*
 * Validates the JSON Message of a ticket activity log entry and then deserializes it into a
 * caller-chosen type T. ValidateMessageIntegrity first resolves the field names required for the
 * entry's ActivityLogType and checks each one as a top-level key. It then runs a strict
 * deserialization that rejects unknown members. A missing mandatory field or an unsupported log
 * type stops the call with an exception, while extra fields only log a warning. The message is
 * parsed three times per call.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Newtonsoft.Json;
using NLog;

namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    public class TicketActivityLogParser
    {
        /// <summary>
        /// With MissingMemberHandling.Error, Json.NET throws JsonSerializationException when the
        /// JSON has a member that T does not declare; these settings are used only for the strict
        /// check.
        /// </summary>
        private JsonSerializerSettings _enforceNoAdditionalFields = new JsonSerializerSettings()
                                                                    {
                                                                        MissingMemberHandling = MissingMemberHandling.Error
                                                                    };
        private Logger _logger = LogManager.GetCurrentClassLogger();

        // Throws JsonSerializationException when the message is not compliant with the rules

        public T ParseTicketActivityLogMessage<T>(HdTicketActivityLog hdTicketActivityLog)
        {
            ValidateMessageIntegrity<T>(hdTicketActivityLog);

            // Default settings ignore extra members, so a message that only drew a warning still
            // deserializes. Nothing here checks T against ActivityLogType.
            var value = JsonConvert.DeserializeObject<T>(hdTicketActivityLog.Message);

            return value;
        }

        private void EnforceNoAdditionalFields<T>(HdTicketActivityLog hdTicketActivityLog)
        {
            try
            {
                JsonConvert.DeserializeObject<T>(hdTicketActivityLog.Message, _enforceNoAdditionalFields);
            }
            catch (JsonSerializationException e)
            {
                // The exception is logged and swallowed, and the strictly deserialized value is
                // discarded. Extra fields therefore never stop the parse.
                _logger.Warn($"-- Additional unexpected fields found. Exception: {e}");
            }
        }

        // Throws JsonSerializationException when the message lacks a mandatory field.

        private void EnforceNoUnassignedFields(HdTicketActivityLog hdTicketActivityLog, List<string> mandatoryFields)
        {
            // Only top-level keys are read, and the dictionary's default comparer is
            // case-sensitive, so each mandatory name must match the JSON key exactly. For example,
            // a StatusChange message with "NewStatus" instead of "newStatus" fails. An empty list,
            // as returned for TicketEdit, lets any object pass.
            var dictionary = JsonConvert
                                  .DeserializeObject<Dictionary<string, object>>(hdTicketActivityLog.Message);
            foreach (var jsonField in mandatoryFields)
            {
                if (!dictionary.ContainsKey(jsonField))
                {
                    throw new JsonSerializationException(
                                                         $"Error when deserializing activity log entry {hdTicketActivityLog.HdTicketActivityLogId}. The entry does not contain expected field {jsonField}.");
                }
            }
        }

        // Returns mandatory fields per activity log type

        private List<string> GetMandatoryFields(HdTicketActivityLog hdTicketActivityLog)
        {
            // Names are given in the form the JSON must use. StatusChange and
            // ResponsibleUserChange spell them out in camel case, while the attachment and
            // screenshot types take the C# property names through nameof.
            if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.StatusChange)
            {
                return new List<string>
                       {
                           "newStatus",
                           "oldStatus",
                           "description"
                       };
            }

            if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.TicketEdit)
            {
                // Vague specification.
                return new List<string>();
            }

            if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.ResponsibleUserChange)
            {
                return new List<string>
                       {
                           "oldResponsibleRealName",
                           "newResponsibleHDUserID",
                           "newResponsibleRealName",
                           "oldResponsibleHDUserID"
                       };
            }

            if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.AttachmentAddition)
            {
                return new List<string>
                       {
                           nameof(TicketAttachmentAddition.ContentType),
                           nameof(TicketAttachmentAddition.Size),
                           nameof(TicketAttachmentAddition.Name),
                           nameof(TicketAttachmentAddition.File)
                       };
            }

            if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.AttachmentDeletion)
            {
                return new List<string>
                       {
                           nameof(TicketAttachmentDeletion.AttachmentType),
                           nameof(TicketAttachmentDeletion.Size),
                           nameof(TicketAttachmentDeletion.Name)
                       };
            }

            if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.ScreenshotAddition)
            {
                return new List<string>
                       {
                           nameof(TicketScreenshotAddition.Screenshot),
                           nameof(TicketScreenshotAddition.Comment),
                           nameof(TicketScreenshotAddition.Thumbnail),
                           nameof(TicketScreenshotAddition.Size),
                           nameof(TicketScreenshotAddition.Name)
                       };
            }

            // Any other log type throws ArgumentException before the message is parsed at all.
            throw new ArgumentException(
                                        $"Unable to determine mandatory json fields for activity log entry {hdTicketActivityLog.HdTicketActivityLogId}");
        }

        private void ValidateMessageIntegrity<T>(HdTicketActivityLog hdTicketActivityLog)
        {
            // The log type is resolved first and the mandatory fields are checked next, and both
            // of these can throw. The warning-only strict check runs only after they pass.
            var mandatoryFields = GetMandatoryFields(hdTicketActivityLog);
            EnforceNoUnassignedFields(hdTicketActivityLog, mandatoryFields);
            EnforceNoAdditionalFields<T>(hdTicketActivityLog);
        }
    }
}
