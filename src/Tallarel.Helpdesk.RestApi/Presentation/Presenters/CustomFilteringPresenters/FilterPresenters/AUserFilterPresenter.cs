/*
 * Base for presenters that turn one kind of domain filter into a REST filter resource. Present
 * creates a new TPresented, copies Id, converts FilterType through the injected presenter, and
 * fills Value and Label from the two abstract hooks. Subclasses that need extra fields override
 * Present, call this base first, and then set more properties on the object it returns.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    /// <summary>
    /// Presenter of <see cref="Filter"/> objects.
    /// </summary>
    public abstract class AUserFilterPresenter<TPresented, TFilter> where TPresented : Filter, new() where TFilter : DomainModel.CustomFiltering.Filter
    {
        private readonly IPresenter<FilterType, string> _filterTypePresenter;

        protected AUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
        {
            _filterTypePresenter = filterTypePresenter;
        }

        /// <inheritdoc />
        public virtual TPresented Present(TFilter presentable)
        {
            var response = new TPresented
            {
                Id = presentable.Id,
                FilterType = _filterTypePresenter.Present(presentable.FilterType),
                Value = GetValue(presentable),
                Label = GetLabel(presentable)
            };

            return response;
        }

        /// <summary>
        /// May return null, and several subclasses do so when the filter has no display name.
        /// </summary>
        protected abstract string GetLabel(TFilter filter);

        protected abstract string GetValue(TFilter filter);
    }
}
