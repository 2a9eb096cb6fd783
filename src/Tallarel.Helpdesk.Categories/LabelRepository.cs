/*
 * Keeps labels as soft-deleted rows in the categories context. Add and Update require a non-blank
 * name that no other live label uses, Delete only sets the Deleted flag, and Get and GetAll hide
 * flagged rows. Each change then raises its label event on the event bus with the origin read from
 * the origin context at that moment. No method here saves the context.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Categories
{
    public class LabelRepository : ILabelRepository
    {
        private readonly ICategoriesContext _categoriesContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly Expression<Func<Label, Guid>> _defaultOrder = label => label.Id;

        public LabelRepository(ICategoriesContext categoriesContext, IEventBus eventBus, IOriginContext originContext)
        {
            _categoriesContext = categoriesContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(Label newLabel)
        {
            Require.NotEmpty(newLabel, () => new ArgumentNullException<Label>("label is null"));
            Require.NotEmpty(newLabel.Name, () => new ArgumentNullException<Label>("label name is null or empty"));
            // The trimmed check rejects whitespace-only names such as "  ", but the name is stored
            // and compared untrimmed.
            Require.NotEmpty(newLabel.Name.Trim(), () => new ArgumentNullException<Label>("label name is null or empty"));
            // Only labels not flagged Deleted are checked, so the name of a deleted label can be
            // used again.
            Require.IsFalse(_categoriesContext.Labels.Any(c => !c.Deleted && c.Name == newLabel.Name), () => new ArgumentException<Label>("label '" + newLabel.Name + "' already exists"));
            _categoriesContext.Labels.Add(newLabel);
            _eventBus.Trigger(new LabelAdded(newLabel.Id, _originContext.Origin));
        }


        public void Delete(Guid pkey)
        {
            // Get throws NotFoundException for a missing or already deleted label, so a second
            // delete fails before any event is raised.
            Get(pkey).Deleted = true;
            _eventBus.Trigger(new LabelDeleted(pkey, _originContext.Origin));
        }

        public Label Get(Guid pkey)
        {
            var label = _categoriesContext.Labels.Find(pkey);
            // Find also returns soft-deleted rows, so this check is what makes them look absent to
            // every caller of Get.
            if (label == null || label.Deleted == true)
            {
                throw new NotFoundException<Label>(pkey);
            }

            return label;
        }

        public IQueryable<Label> GetAll()
        {
            // Sorted by Id, a Guid, which gives a stable order that is neither alphabetical nor by
            // creation.
            return _categoriesContext.Labels.Where(l => !l.Deleted).OrderBy(_defaultOrder);
        }

        public void Update(LabelUpdater updater)
        {
            var label = Get(updater.Id);
            
            if (updater.Name.NeedsUpdate)
            {
                Require.NotEmpty(updater.Name.NewValue, () => new ArgumentNullException<Label>("label name is null or empty"));
                Require.NotEmpty(updater.Name.NewValue.Trim(), () => new ArgumentNullException<Label>("label name is null or empty"));
                // The label being renamed is not excluded, so setting Name to its current value
                // finds itself and throws.
                Require.IsFalse(_categoriesContext.Labels.Any(c => !c.Deleted && c.Name == updater.Name.NewValue), () => new ArgumentException<Label>("label '" + updater.Name.NewValue + "' already exists"));
                label.Name = updater.Name.NewValue;
            }
            
            // Raised even when Name did not need an update, so callers receive LabelUpdated for
            // no-op updates too.
            _eventBus.Trigger(new LabelUpdated(label.Id, _originContext.Origin));
        }
    }
}
