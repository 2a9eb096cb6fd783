/*
 * Lists the value types a custom field form item can take, plus an Information kind.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public enum CustomFieldFormItemTypeEnum
    {
        Text,
        Select,
        MultiSelect,
        NumberInt,
        NumberDecimal,
        Bool,
        Date,
        DateTime,
        /// <summary>
        /// The explicit 100 sets Information apart from the input types, which run from 0 to 7.
        /// </summary>
        Information = 100,
    }
}
