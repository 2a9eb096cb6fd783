/*
 * A decimal number custom field that stores its default as invariant-culture text in DefaultValue.
 * It also carries a display precision that falls back to 2 when unset.
 */
using System;
using System.Globalization;

using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomNumberDecimalField : CustomField
    {
        public const int DefaultDecimalPrecision = 2;

        public CustomNumberDecimalField(decimal? defaultValue, int decimalPrecision, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.NumberDecimal, name, placeholder, visibility, creatorUser, now, id)
        {
            DefaultDecimalValue = defaultValue;
            DecimalPrecision = decimalPrecision;
        }

        protected CustomNumberDecimalField()
            : base(CustomFieldType.NumberDecimal)
        {
        }

        public decimal? DefaultDecimalValue
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return null;
                }

                // Using the invariant culture on both read and write keeps the stored text
                // independent of the server locale: 1.5 is written and read as "1.5", never "1,5".
                return decimal.TryParse(DefaultValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var result) ? result : (decimal?) null;
            }
            set
            {
                var parsedValue = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : null;
                DefaultValue = parsedValue;
            }
        }

        public int GetDecimalPrecision()
        {
            // A null DecimalPrecision reports DefaultDecimalPrecision. The constructor always sets
            // a precision, so the fallback applies once the public setter has cleared it.
            return DecimalPrecision ?? DefaultDecimalPrecision;
        }
    }
}
