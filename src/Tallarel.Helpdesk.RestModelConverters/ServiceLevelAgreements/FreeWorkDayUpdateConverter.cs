/*
 * Turns a partial free work day update into a FreeWorkDayUpdater, validating and copying only the
 * fields flagged NeedsUpdate and leaving the rest unset.
 */
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    public class FreeWorkDayUpdateConverter : IRestModelConverter<FreeWorkDayUpdate, FreeWorkDayUpdater>
    {
        private const int MaxTitleLength = 120;

        public FreeWorkDayUpdater Convert(FreeWorkDayUpdate restModel)
        {
            // new Guid throws when Id is not a GUID string, before any field is looked at.
            var model = new FreeWorkDayUpdater
            {
                Id = new Guid(restModel.Id),
            };

            if (restModel.Date.NeedsUpdate)
            {
                Require.IsFalse(restModel.Date.NewValue.IsPastOrPresentDate(),
                    () => new ArgumentException<DateTime>("Free work day date must be grater than today"));
                model.Date = restModel.Date;
            }

            if (restModel.Title.NeedsUpdate)
            {
                // Same title rules as for a new free work day, with the empty check first so
                // Length is never read on null.
                Require.IsFalse(string.IsNullOrEmpty(restModel.Title.NewValue),
                    () => new ArgumentException<string>("Free work day title must be provided"));
                Require.IsTrue(restModel.Title.NewValue.Length <= MaxTitleLength,
                    () => new ArgumentException<string>("Free work day title is to long"));
                model.Title = restModel.Title;
            }

            return model;
        }
    }
}
