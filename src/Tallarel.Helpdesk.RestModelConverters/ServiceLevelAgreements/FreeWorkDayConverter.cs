/*
 * Checks a new free work day request and builds the domain FreeWorkDay from it. The checks run in
 * order: date, then title presence, then title length, and they stop at the first failure.
 */
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    public class FreeWorkDayConverter : IRestModelConverter<NewFreeWorkDay, FreeWorkDay>
    {
        private const int MaxTitleLength = 120;

        public FreeWorkDay Convert(NewFreeWorkDay restModel)
        {
            Require.IsFalse(restModel.Date.IsPastOrPresentDate(),
                () => new ArgumentException<DateTime>("Free work day date must be grater than today"));
            Require.IsFalse(string.IsNullOrEmpty(restModel.Title),
                () => new ArgumentException<string>("Free work day title must be provided"));
            // Reached only for a non-empty title, so Length never sees null; a title of 120
            // characters passes and one of 121 fails.
            Require.IsTrue(restModel.Title.Length <= MaxTitleLength,
                () => new ArgumentException<string>("Free work day title is to long"));

            // SpecifyKind marks the date as Local without shifting its clock value.
            return new FreeWorkDay(DateTime.SpecifyKind(restModel.Date, DateTimeKind.Local), restModel.Title);
        }
    }
}
