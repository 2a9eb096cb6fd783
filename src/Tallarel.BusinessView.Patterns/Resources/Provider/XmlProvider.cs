/*
 * Turns XML strings of default application and website patterns into DTO lists, and builds a fixed
 * set of nine category patterns. Their names are replaced by translations in the configured
 * language. The translation service is chosen once, in the constructor, from the language in the
 * core module config, and every later translation uses that service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Model.Utils;

namespace Tallarel.BusinessView.Patterns.Resources.Provider
{
    public class XmlProvider : IDataProvider
    {
        private readonly ITranslationService _translationService;
        /// <summary>
        /// The language is fixed when the instance is built. Under the scoped registration, that
        /// means once per scope.
        /// </summary>
        public XmlProvider(ITranslationServiceProvider translationServiceProvider, ICoreModuleConfig config)
        {
            _translationService = translationServiceProvider.GetTranslationService(config.Language.Convert());
        }
        /// <summary>
        /// Every ApplicationPattern element at any depth becomes one DTO. Each of the five child
        /// elements must be present, or Element returns null and reading Value throws. An empty
        /// CategoryPatternId gives null, while a malformed Guid or number throws FormatException.
        /// The productivity number is cast without a range check, so an element containing 2 gives
        /// (ProductivityLevel)2. ToList makes all errors surface here rather than later.
        /// </summary>
        public List<ApplicationPatternDto> GetApplications(string applications)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(applications);
            return XElement.Load(new XmlNodeReader(xmlDoc)).Descendants("ApplicationPattern").Select(x =>
                new ApplicationPatternDto
                {
                    CategoryPatternId = string.IsNullOrEmpty(x.Element("CategoryPatternId").Value)
                        ? (Guid?) null
                        : Guid.Parse(x.Element("CategoryPatternId").Value),
                    Company = x.Element("Company").Value,
                    DefaultProductivityLevel = (ProductivityLevel) int.Parse(x.Element("DefaultProductivityLevel").Value),
                    OriginalFileName = x.Element("OriginalFileName").Value,
                    ProductName = x.Element("ProductName").Value

                }).ToList();
        }
        /// <summary>
        /// The Ids are fixed, so each run produces the same keys, and DefaultCategoryService
        /// compares these Ids with stored patterns to skip categories that already exist. The
        /// English names are overwritten by TranslateCategories before the list is returned.
        /// </summary>
        public List<CategoryPattern> GetCategories(string data)
        {
            var categories = new List<CategoryPattern>
            {
                new CategoryPattern
                {
                    Id = Guid.Parse("1f02547b-cef7-4ab7-83d7-1ddedcc30a4f"),
                    Name = "E-mail",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("46285605-b8b9-42cc-ad0b-8e94c65cd600"),
                    Name = "Social media",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("a9fbeddf-ad93-40ce-b6ff-fb7069ab5c7a"),
                    Name = "Office",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("1555104d-e453-4cde-bee8-1a3e4c9f906e"),
                    Name = "Production",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("c66ccffd-b8bf-44ec-be2f-defdf01c9994"),
                    Name = "Design",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("b1aa95e0-8aa5-4362-b4d5-4fab1426751e"),
                    Name = "Entertainment",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("aad73de9-2a6d-4961-9d59-79561c7fff8b"),
                    Name = "News",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("f015457c-d4ed-477a-977a-b82f9de06a9d"),
                    Name = "Marketing",
                },
                new CategoryPattern
                {
                    Id = Guid.Parse("4f39e453-13ac-4b1a-a8e4-553a6765c9d8"),
                    Name = "Education",
                }

            };
            TranslateCategories(categories);
            return categories;
        }
        /// <summary>
        /// Each WebsitePattern element needs its CategoryPatternId, Host and
        /// DefaultProductivityLevel children, and follows the same empty-id, parsing and exception
        /// rules as GetApplications.
        /// </summary>
        public List<WebsitePatternDto> GetWebsites(string websites)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(websites);
            return XElement.Load(new XmlNodeReader(xmlDoc)).Descendants("WebsitePattern").Select(x =>
                new WebsitePatternDto
                {
                    CategoryPatternId = string.IsNullOrEmpty(x.Element("CategoryPatternId").Value)
                        ? (Guid?) null
                        : Guid.Parse(x.Element("CategoryPatternId").Value),
                    Host = x.Element("Host").Value,
                    DefaultProductivityLevel = (ProductivityLevel) int.Parse(x.Element("DefaultProductivityLevel").Value)

                }).ToList();
        }

        /// <summary>
        /// The translation key is "Category_" followed by the Guid in its default hyphenated form,
        /// for example "Category_1f02547b-cef7-4ab7-83d7-1ddedcc30a4f". Each lookup blocks on the
        /// task's Result, and whatever it returns replaces the name.
        /// </summary>
        protected void TranslateCategories(List<CategoryPattern> categoryPatterns)
        {
            foreach (var pattern in categoryPatterns)
                pattern.Name = _translationService.GetTranslation("Category_" + pattern.Id).Result;
        }
    }
}
