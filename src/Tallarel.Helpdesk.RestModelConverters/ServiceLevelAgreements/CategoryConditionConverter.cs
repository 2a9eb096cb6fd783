/*
 * Builds a category metric condition from a multiple-value REST model. Each Argument string is
 * parsed as a Guid and matched against all categories from the repository. Conversion is refused
 * unless every requested Guid matches a category.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Categories;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class CategoryConditionConverter : EqualOperatorConditionConverter,
    IRestModelConverter<NewMultipleCondition, CategoryMetricCondition>
{
    private readonly ICategoryRepository _categoryRepository;

    public CategoryConditionConverter(ICategoryRepository categoryRepository)
    {
        _categoryRepository = categoryRepository;
    }

    public CategoryMetricCondition Convert(NewMultipleCondition restModel)
    {
        ConvertCommonFields(restModel);

        // new Guid(id) throws FormatException for a string that is not a GUID. Because Select is
        // deferred, this happens when Where or All enumerates the sequence.
        var identifiers = restModel.Argument.Select(id => new Guid(id));

        var categories = _categoryRepository.GetAll().Where(cat => identifiers.Contains(cat.Id));

        // Guids are compared with Equals, so matching is by value. An empty Argument passes and
        // yields empty Values.
        Require.IsTrue(identifiers.All(id => categories.Any(cat => cat.Id.Equals(id))),
            () => new NotFoundException<DomainModel.Category>("Category not found"));

        var condition = new CategoryMetricCondition
        {
            Operator = Operator,
            ConditionType = Type,
            Values = categories.ToList()
        };

        return condition;
    }
}
