/*
 * Deletes a label after detaching it from every category that uses it.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Application.Labels
{
    public class LabelRemovalService : ILabelRemovalService
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ILabelRepository _labelRepository;

        public LabelRemovalService(ILabelRepository labelRepository, ICategoryRepository categoryRepository)
        {
            _labelRepository = labelRepository;
            _categoryRepository = categoryRepository;
        }
        
        /// <summary>
        /// All categories are loaded and filtered in memory, and each match is updated through a
        /// CategoryUpdater whose Label is null. The label is deleted only after every category has
        /// been cleared, so none is left pointing at a removed label.
        /// </summary>
        public void Remove(Guid labelId)
        {
            var labelUsages = _categoryRepository.GetAll().Where(c => c.Label.Id == labelId).ToList();
            
            foreach (var labelUsage in labelUsages)
            {
                var categoryEditModel = new CategoryUpdater
                {
                    Id = labelUsage.Id, 
                    Label = (Label) null  
                };
                
                _categoryRepository.Update(categoryEditModel);
            }

            _labelRepository.Delete(labelId);
        }
    }
}
