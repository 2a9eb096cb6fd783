/*
 * Inserts three fixed automations that do not depend on any source data. Each one is built in its
 * own private method, and InsertDefaultAutomations runs them in a fixed order. Each automation
 * takes its subject and description from the translation service by key and uses Quantifier 1 and
 * AutomationTrigger 1. Each holds a list of conditions and a single SetTicketStatusAction, and is
 * handed whole to the write-model context. The condition and action values are literal codes
 * stored exactly as written.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for automation migration.
    /// </summary>
    public class AutomationMigrationService
    {
        private NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly TranslationService _translationService;
        private readonly IWriteModelContext _writeModelContext;
        
        public AutomationMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
        {
            _writeModelContext = writeModelContext;
            _translationService = translationService;
        }
        
        /// <summary>
        /// The three inserts share no state; the order of the calls only fixes the order in which
        /// the automations reach the context.
        /// </summary>
        public void InsertDefaultAutomations()
        {
            _logger.Info("Inserting default automations.");
            InsertSetToOpenDefaultAutomation();
            InsertSetToWaitingDefaultAutomation();
            InsertSetToOpenFirstEditingDefaultAutomation();
            _logger.Trace("Inserted all default automations.");
        }
        
        private void InsertSetToOpenDefaultAutomation()
        {
            // Subject and description are looked up by two keys sharing the setToOpen prefix, so
            // the translation resources need both keys.
            var automation = new Automation
            {
                Subject = _translationService.TranslateAutomationProperty("setToOpen_subject"),
                Description = _translationService.TranslateAutomationProperty("setToOpen_description"),
                Quantifier = 1,
                AutomationTrigger = 1
            };

            // Each condition and action gets automation.Id as it stands at this point. The Id is
            // not set in the initializer above, so the value passed is whatever the Automation
            // type gives it on construction.
            automation.Conditions = new List<AutomationCondition>
            {
                new AutomationCondition(automation.Id)
                {
                    // OperatorColumn and ArgumentColumn follow one pattern: the Type name with an
                    // _Operator or _Argument suffix. The third automation's conditions use the
                    // same pattern.
                    Type = "PublicCommentAddedCondition",
                    OperatorColumn = "PublicCommentAddedCondition_Operator",
                    Operator = 1,
                    ArgumentColumn = "PublicCommentAddedCondition_Argument",
                    Argument = 0
                },
                new AutomationCondition(automation.Id)
                {
                    Type = "StatusChangedCondition",
                    OperatorColumn = "StatusChangedCondition_Operator",
                    Operator = 6,
                    ArgumentColumn = "StatusChangedCondition_Argument",
                    Argument = 2
                }
            };
            
            // The single action sets the ticket status code to 1, the same argument the third
            // automation uses.
            automation.Actions = new List<AutomationAction>
            {
                new AutomationAction(automation.Id)
                {
                    Type = "SetTicketStatusAction",
                    ArgumentColumn = "TicketStatus",
                    Argument = 1
                }
            };

            _writeModelContext.InsertAutomation(automation);
        }

        /// <summary>
        /// Same shape as InsertSetToOpenDefaultAutomation, with three differences: the
        /// PublicCommentAddedCondition operator is 2 instead of 1, the StatusChangedCondition
        /// argument is 1 instead of 2, and the action sets status code 2 instead of 1.
        /// </summary>
        private void InsertSetToWaitingDefaultAutomation()
        {
            var automation = new Automation
            {
                Subject = _translationService.TranslateAutomationProperty("setToWaiting_subject"),
                Description = _translationService.TranslateAutomationProperty("setToWaiting_description"),
                Quantifier = 1,
                AutomationTrigger = 1
            };

            automation.Conditions = new List<AutomationCondition>
            {
                new AutomationCondition(automation.Id)
                {
                    Type = "PublicCommentAddedCondition",
                    OperatorColumn = "PublicCommentAddedCondition_Operator",
                    Operator = 2,
                    ArgumentColumn = "PublicCommentAddedCondition_Argument",
                    Argument = 0
                },
                new AutomationCondition(automation.Id)
                {
                    Type = "StatusChangedCondition",
                    OperatorColumn = "StatusChangedCondition_Operator",
                    Operator = 6,
                    ArgumentColumn = "StatusChangedCondition_Argument",
                    Argument = 1
                }
            };
            
            automation.Actions = new List<AutomationAction>
            {
                new AutomationAction(automation.Id)
                {
                    Type = "SetTicketStatusAction",
                    ArgumentColumn = "TicketStatus",
                    Argument = 2
                }
            };

            _writeModelContext.InsertAutomation(automation);
        }

        /// <summary>
        /// Uses three conditions instead of two: a user-role check, an internal-comment check, and
        /// the same StatusChangedCondition operator 6 but with argument 0. The action sets status
        /// code 1, like the first automation.
        /// </summary>
        private void InsertSetToOpenFirstEditingDefaultAutomation()
        {
            var automation = new Automation
            {
                Subject = _translationService.TranslateAutomationProperty("setToOpenFirstEditing_subject"),
                Description = _translationService.TranslateAutomationProperty("setToOpenFirstEditing_description"),
                Quantifier = 1,
                AutomationTrigger = 1
            };

            automation.Conditions = new List<AutomationCondition>
            {
                new AutomationCondition(automation.Id)
                {
                    // These conditions set Argument before Operator, unlike the other methods.
                    // Order inside an object initializer does not change the resulting values.
                    Type = "UserRoleOnUpdateCondition",
                    ArgumentColumn = "UserRoleOnUpdateCondition_Argument",
                    Argument = 0,
                    OperatorColumn = "UserRoleOnUpdateCondition_Operator",
                    Operator = 1
                },
                new AutomationCondition(automation.Id)
                {
                    Type = "InternalCommentAddedCondition",
                    ArgumentColumn = "InternalCommentAddedCondition_Argument",
                    Argument = null,
                    OperatorColumn = "InternalCommentAddedCondition_Operator",
                    Operator = 3
                },
                new AutomationCondition(automation.Id)
                {
                    Type = "StatusChangedCondition",
                    OperatorColumn = "StatusChangedCondition_Operator",
                    Operator = 6,
                    ArgumentColumn = "StatusChangedCondition_Argument",
                    Argument = 0
                }
            };
            
            automation.Actions = new List<AutomationAction>
            {
                new AutomationAction(automation.Id)
                {
                    Type = "SetTicketStatusAction",
                    ArgumentColumn = "TicketStatus",
                    Argument = 1
                }
            };

            _writeModelContext.InsertAutomation(automation);
        }
    }
}
