/*
 * Maps an add or update approval-template command onto an ApprovalTemplate entity, and checks the
 * command's name and positions. ToEntity builds a new record when none is passed. Otherwise it
 * reconciles the stored record: categories are reloaded when the id set differs, then stored
 * positions are walked in Order and either updated in place, removed or extended, or all are
 * rebuilt when their orders are not a plain 0, 1, 2… run. The private array ToEntity creates
 * positions numbered by their index in the command. ToEntity never calls Validate.
 */
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Approval.Template;
using System;
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Tallarel.Helpdesk.Categories;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.HelpDesk.App.Extensions.Tickets.Approval
{
    public static class ApprovalTemplateCommandExtensions
    {
        public static async Task<ApprovalTemplate> ToEntity<TCmd>(this TCmd cmd, IApprovalContext approvalContext, IOriginContext originContext, ICategoriesContext categoriesContext,
            ILocalUserContext localUserContext, ApprovalTemplate record = null) where TCmd : AddApprovalTemplateCommand
        {
            // Null command collections become empty arrays, so the Length and Contains checks
            // below need no null guards.
            var categories = cmd.Categories ?? new Guid[] { };
            var positions = cmd.Positions ?? new ApprovalTemplateCommandPositionBase[] { };

            if (record == null)
            {
                record = new ApprovalTemplate(null)
                {
                    Creator = originContext.CurrentUser(),
                    Categories = await categoriesContext.GetAll(categories)
                };
                // Positions are built after the record exists because each one points back to it
                // and copies its Id.
                record.Positions = await positions.ToEntity(record, localUserContext);
            }
            else
            {
                // recalculate ALL existing positions
                if ((record.Categories?.Count ?? 0) != categories.Length || (record.Categories?.Any(c => !categories.Contains(c.Id)) ?? false))
                {
                    // Categories are replaced only when the counts differ or a stored category is
                    // absent from the command; stored {A,B} against command {B,A} leaves the
                    // collection untouched.
                    record.Categories?.Clear();
                    record.Categories = await categoriesContext.GetAll(categories);
                }
                // idx is both the Order the next stored position must have and the index of the
                // matching command position; when the loop finishes without a break, it equals the
                // number of stored positions.
                var idx = 0;
                bool refreshPositions = false;

                if (record.Positions == null)
                {
                    refreshPositions = true;
                }
                else
                {
                    // A sorted snapshot is iterated, so stored positions line up with command
                    // indexes and removals from the context do not alter the sequence being
                    // enumerated.
                    foreach (var item in record.Positions.ToArray().OrderBy(p => p.Order))
                    {
                        // if order of items changes - clear and rebuild all
                        if (idx != item.Order)
                        {
                            // A gap or duplicate in stored orders, e.g. 0, 2 or 0, 0, fails at idx
                            // 1, so nothing further is patched and everything is rebuilt below.
                            refreshPositions = true;
                            break;
                        }
                        //if no match found - delete from db
                        if (idx >= positions.Length)
                        {
                            // Stored positions beyond the command's count are surplus; with three
                            // stored and two sent, the one with Order 2 is removed.
                            approvalContext.ApprovalTemplatePositions.Remove(item);
                        }
                        else
                        {
                            // Updating in place keeps the existing stored position rather than
                            // replacing it.
                            item.EmptyUserType = positions[idx].ToEntityEnum();
                            item.Hint = positions[idx].Hint;

                            var userId = item.User?.Id;
                            var positionUserId = positions[idx].ToUserId();
                            if (userId != positionUserId)
                            {
                                // The user is looked up only when the id changed; a command
                                // position without a user id clears it.
                                item.User = positionUserId.HasValue ? await localUserContext.GetUser(positionUserId.Value) : null;
                            }
                        }

                        idx++;
                    }
                }

                if (refreshPositions)
                {
                    //clear all and add new
                    if (record.Positions != null)
                    {
                        // Every stored position is removed from the context and from the
                        // navigation collection before the command's list is added fresh.
                        approvalContext.ApprovalTemplatePositions.RemoveRange(record.Positions.ToArray());
                        record.Positions.Clear();
                    }
                    else
                    {
                        record.Positions = new List<ApprovalTemplatePosition>();
                    }

                    // If cmd.Positions is null, the array overload returns an empty array and the
                    // template ends with no positions.
                    foreach (var p in await cmd.Positions.ToEntity(record, localUserContext))
                    {
                        record.Positions.Add(p);
                    }
                }
                else
                {
                    //append missing positions to db and to navigation property (context.Set().Add() will not work because navigations properties will be stored incorrectly)
                    while (idx < positions.Length)
                    {
                        // Appending starts where the stored positions ended; with two stored and
                        // four sent, positions with Order 2 and 3 are added.
                        var p = positions[idx];
                        var positionUserId = p.ToUserId();
                        var position = new ApprovalTemplatePosition
                        {
                            ApprovalTemplate = record,
                            ApprovalTemplateId = record.Id,
                            Order = idx,
                            EmptyUserType = p.ToEntityEnum(),
                            User = positionUserId.HasValue ? await localUserContext.GetUser(positionUserId.Value) : null,
                            Hint = p.Hint
                        };
                        record.Positions.Add(position);
                        approvalContext.ApprovalTemplatePositions.Add(position);

                        idx++;
                    }
                }
            }

            // These fields are set on both the create and the update path.
            record.Name = cmd.Name;
            record.LastUpdate = DateTime.UtcNow;
            record.ApprovalPathType = cmd.Type;

            return record;
        }

        /// <summary>
        /// Returns an empty array for null input; each position's Order is its index in the command
        /// array, and users are resolved one after another.
        /// </summary>
        private static async Task<ApprovalTemplatePosition[]> ToEntity(this ApprovalTemplateCommandPositionBase[] positions, ApprovalTemplate record, ILocalUserContext localUserContext)
        {
            if (positions == null)
            {
                return new ApprovalTemplatePosition[] { };
            }

            var result = new ApprovalTemplatePosition[positions.Length];

            var idx = 0;

            foreach (var p in positions)
            {
                var userId = p.ToUserId();
                result[idx] = new ApprovalTemplatePosition()
                {
                    ApprovalTemplate = record,
                    ApprovalTemplateId = record.Id,
                    Order = idx,
                    EmptyUserType = p.ToEntityEnum(),
                    User = userId.HasValue ? await localUserContext.GetUser(userId.Value) : null,
                    Hint = p.Hint
                };

                idx++;
            }

            return result;
        }

        /// <summary>
        /// id names the template being updated so its own name is not counted as a duplicate; the
        /// name check runs before the position rules.
        /// </summary>
        public static async Task Validate(this AddApprovalTemplateCommand cmd, IApprovalContext approvalContext, Guid? id = null)
        {
            await ValidateTemplateName(cmd.Name, approvalContext, id);

            ValidateTemplatePositions(cmd.Positions);
        }

        private static async Task ValidateTemplateName(string name, IApprovalContext approvalContext, Guid? id)
        {
            // Names made only of whitespace are rejected here, but the uniqueness query below
            // compares the untrimmed name.
            Require.IsFalse(string.IsNullOrEmpty(name?.Trim()), () => new ArgumentNullException<ApprovalTemplate>("Name is null or empty"));

            var template = approvalContext.ApprovalTemplates.AsQueryable();
            if (id.HasValue)
            {
                // Leaves the template with the given id out of the duplicate search.
                template = template.Where(a => a.Id.ToString() != id.Value.ToString());
            }
            
            Require.IsFalse(await template.AnyAsync(c=>c.Name == name), () => new ArgumentException<ApprovalTemplate>($"Name '{name}' already exists"));
        }

        private static void ValidateTemplatePositions(ApprovalTemplateCommandPositionBase[] positions)
        {
            // A null position array passes every rule.
            if (positions != null)
            {
                // UserIsSet positions must resolve to a user id.
                if (positions.Any(a=> a.Mode == ApprovalTemplatePositionDtoMode.UserIsSet && !a.ToUserId().HasValue))
                {
                    throw new ArgumentException<ApprovalTemplate>("Every template position have to contain user or empty field type");
                }

                // Positions without a user id are not limited by count, but AutoAssignSupervisor
                // may appear at most once.
                if (positions.Count(a => a.Mode == ApprovalTemplatePositionDtoMode.AutoAssignSupervisor) > 1)
                {
                    throw new ArgumentException<ApprovalTemplate>("Only one AutoAssignSupervisor position is allowed");
                }

                // Only positions that resolve to a user id are grouped, so two positions naming
                // the same user throw while any number of user-less positions pass.
                if (positions.Where(a => a.ToUserId().HasValue).GroupBy(a => a.ToUserId()).Any(a => a.Count() > 1))
                {
                    throw new ArgumentException<ApprovalTemplate>("The specified users must be unique");
                }

                // The count limit is checked last, so an over-long list with another fault reports
                // that fault first.
                if (positions.Length > TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT)
                {
                    throw new ArgumentException<ApprovalTemplate>($"Max position count is {TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT}");
                }
            }
        }
    }
}
