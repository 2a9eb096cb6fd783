/*
 * Removes a custom field form. RunCommand loads the form by the command's id from the form
 * repository and passes the loaded entity to that repository's Delete method. Unlike the load,
 * that call is synchronous, and the handler then returns true.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Helpdesk.CustomFieldForm.Commands;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.HelpDesk.CQHandle.Command.CustomFieldForms
{
    public sealed class DeleteCustomFieldFormCommandHandler : BaseHandler<DeleteCustomFieldFormCommand>
    {
        private readonly ICustomFieldFormRepository _customFieldFormRepository;

        public DeleteCustomFieldFormCommandHandler(
            ICustomFieldFormRepository customFieldFormRepository)
        {
            _customFieldFormRepository = customFieldFormRepository;
        }

        protected override async Task<bool> RunCommand(DeleteCustomFieldFormCommand cmd)
        {
            var entity = await _customFieldFormRepository.GetAsync(cmd.Id);

            // Delete takes the loaded entity rather than the id, so the lookup above must come
            // first.
            _customFieldFormRepository.Delete(entity);

            return true;
        }
    }
}
