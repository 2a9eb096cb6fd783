/*
 * Moves legacy custom fields, stored serialized on each form, into standalone CustomField
 * entities. Each field is linked to its form through form items, and then an embedded SQL script
 * migrates ticket custom field data. Forms are processed one by one and saved one by one. The
 * NewCustomFieldStore field keeps state across forms: a field already created for an earlier form
 * can be found and reused, and counts of same-named fields are handed to the factory. Any
 * exception that leaves the work is logged as fatal and swallowed, so the caller continues.
 */
using System.Data.Entity;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Tallarel.Core.App.Service.Utils;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Store;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore.Logging;
using Npgsql;
using NpgsqlTypes;

namespace Tallarel.Helpdesk.DataContext.DataInitializer
{
    using CustomFieldForm = Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm;

    public class CustomFieldDataInitializer : IDataInitializer
    {
        private const string MigrationId = "202504080913073_CustomField";
        private readonly RdbmsDataContext _dataContext;
        private readonly ILogger _logger;
        private readonly ITranslationService _translationService;
        /// <summary>
        /// Lives as long as this initializer instance and is never reset. Its contents build up
        /// across every form in one run.
        /// </summary>
        private NewCustomFieldStore _newCustomFieldStore = new NewCustomFieldStore();
        
        public CustomFieldDataInitializer(
            RdbmsDataContext dataContext,
            ILoggerFactory loggerFactory, ITranslationServiceProvider translationServiceProvider)
        {
            _dataContext = dataContext;
            _logger = loggerFactory.Get();
            _translationService = translationServiceProvider.GetTranslationService();
        }
        
        public void Initialize(IList<string> migrations)
        {
            if (migrations.Contains(MigrationId))
            {
                try
                {
                    // Wait wraps failures in an AggregateException, which the catch below logs
                    // instead of rethrowing.
                    InitializeAsync().Wait();
                }
                catch (Exception e)
                {
                    _logger.Fatal(e, "An unexpected error occurred during data migration to new custom fields.");
                }
            }
        }

        private async Task InitializeAsync()
        {
            // Creator is included because it becomes the creator of new fields, and Items because
            // new form items are appended to it. Only the exact text "[]" is filtered here; other
            // empty results are caught by the check in the loop.
            var customFieldForms = await _dataContext.CustomFieldForms
                .Include(x => x.Creator)
                .Include(x => x.Items)
                .Where(x => x.LegacyCustomFields != null &&
                            x.LegacyCustomFields != "[]" &&
                            x.IsDeleted == false)
                .ToListAsync();
            
            // This must finish before the ticket step. An exception from it propagates out, so the
            // ticket script does not run.
            await MigrateToNewCustomFieldsAsync(customFieldForms);
            
            await MigrateToNewTicketCustomFieldsAsync();
        }

        /// <summary>
        /// An exception for one form is rethrown with the form name attached. That ends the loop,
        /// so later forms are not processed, while forms saved earlier stay saved.
        /// </summary>
        private async Task MigrateToNewCustomFieldsAsync(List<CustomFieldForm> customFieldForms)
        {
            foreach (var customFieldForm in customFieldForms)
            {
                try
                {
                    var changed = false;
                    var oldCustomFields = GetOldCustomFields(customFieldForm);
                    // Null means deserialization failed (already logged) or returned nothing.
                    // Either way the form is skipped without affecting the others.
                    if (oldCustomFields == null || !oldCustomFields.Any())
                    {
                        continue;
                    }
                    
                    // Counts only the items actually added. For example, with three old fields
                    // where the item factory returns null for the second, the items get orders 0
                    // and 1.
                    var order = 0;
                    foreach (var oldCustomField in oldCustomFields)
                    {
                        var customField = _newCustomFieldStore
                            .FindCustomFieldAndConnectForm(oldCustomField, customFieldForm.Id);
                        // The store is asked first for a field matching the old one. A new field
                        // is created only when the store returns null.
                        if (customField == null)
                        {
                            // The form's creator and its LastUpdate become the creation data of
                            // the new field. If the factory returns null, nothing is stored, but
                            // the item factory is still called with the null field.
                            customField = CreateCustomField(oldCustomField, customFieldForm.Creator,
                                customFieldForm.LastUpdate);

                            if (customField != null)
                            {
                                // Registered under the form id and the old field name so that
                                // later forms in this run can look it up.
                                _newCustomFieldStore.Add(customFieldForm.Id, oldCustomField.Name, customField);
                                _dataContext.CustomFields.Add(customField);
                                changed = true;
                            }
                        }

                        var customFieldFormItem = CustomFieldFormItemFactory.Create(customFieldForm, oldCustomField,
                            customField, order);
                        if (customFieldFormItem != null)
                        {
                            customFieldForm.Items.Add(customFieldFormItem);
                            ++order;
                            changed = true;
                        }
                    }

                    if (changed)
                    {
                        // Saving per form keeps each completed form even if a later one throws.
                        await _dataContext.SaveChangesAsync();
                    }
                }
                catch (Exception e)
                {
                    throw new Exception(
                        $"An error occurred while creating a new custom fields for a form [{customFieldForm.Name}].", e);
                }
            }
        }
        
        private async Task MigrateToNewTicketCustomFieldsAsync()
        {
            try
            {
                _dataContext.SetRawCommandTimeout();

                // The translated text is fetched by blocking on Result and passed to the script as
                // the @commentPrefix parameter.
                var commentPrefix = new NpgsqlParameter("@commentPrefix", NpgsqlDbType.Text)
                {
                    Value = _translationService.GetTranslation("InitialMigration.ObsoleteTicketCustomFields").Result
                };

                var script = GetTicketCustomFieldsMigrateScript();
                await _dataContext.Database.ExecuteSqlCommandAsync(script, commentPrefix);
                
                // Runs after the script and removes the form items that belong to soft-deleted
                // forms.
                await _dataContext.Database.ExecuteSqlCommandAsync(
                    "DELETE FROM helpdesk.\"CustomFieldFormItems\" WHERE \"CustomFieldFormId\" IN (SELECT \"Id\" FROM helpdesk.\"CustomFieldForms\" WHERE \"IsDeleted\" = true)");
            }
            catch (Exception e)
            {
                // Logged and not rethrown, so a failure here leaves the form migration already
                // saved in place.
                _logger.Fatal(e, "An error occurred while inserting a new ticket custom fields.");
            }
        }
        
        private string GetTicketCustomFieldsMigrateScript()
        {
            // The resource name is built from CustomFieldFactory's namespace plus the file name.
            // GetManifestResourceStream returns null when no such resource exists, which is turned
            // into a FileNotFoundException below.
            var type = typeof(CustomFieldFactory);
            var resourceName = type.Namespace + ".TicketCustomFieldsMigrateScript.sql";
            using (var stream = type.Assembly.GetManifestResourceStream(resourceName))
            {
                using (var reader = new StreamReader(stream ?? throw new FileNotFoundException("Not found TicketCustomFieldsMigrateScript.sql"), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            } 
        }
        
        private DomainModel.CustomFields.CustomField CreateCustomField(OldCustomBaseField oldCustomField,
            DomainModel.Users.User creatorUser, DateTime creationDate)
        {
            // The number of fields the store already holds under the same old name is passed to
            // the factory along with the creation data.
            var count = _newCustomFieldStore.CountCustomFields(oldCustomField.Name);
            return CustomFieldFactory.Create(oldCustomField, count, creatorUser, creationDate);
        }

        private List<OldCustomBaseField> GetOldCustomFields(CustomFieldForm customFieldForm)
        {
            try
            {
                // Sorting by the old Order makes the new items follow the legacy field order. A
                // null result from Deserialize stays null through the null-conditional call.
                return CustomSerializer.Deserialize<OldCustomBaseField[]>(customFieldForm.LegacyCustomFields)
                    ?.OrderBy(x => x.Order)
                    .ToList();
            }
            catch (Exception e)
            {
                // A deserialization error is logged per form and returns null, so only that form
                // is skipped.
                _logger.Error(e, $"Error deserializing custom fields for form [{customFieldForm.Name}] during data migration to new custom fields.");
                return null;
            }
        }
    }
}
