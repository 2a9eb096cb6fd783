using System;
using System.Collections.Generic;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.App.Helper.Convert
{
    /// <summary>
    /// Turns trigger-captured application rows into full records. Inserts pass through, and updates
    /// become length deltas.
    /// </summary>
    public static class ApplicationActivityExtensions
    {
        //extension for loggedin dtos
        public static RawFullApplicationActivity ToFull(this RawApplicationActivity e, TimeSpan length, bool @private, TimeSpan? oldLength = null)
        {
            // baseOldLength not set == delta maybe not sent == no changes
            TimeSpan baseOldLength = TimeSpan.Zero;
            // With an old length, the record covers only the change. StartOf moves forward by the
            // shorter of the two lengths, and Length is the signed difference. Old 10s and new 15s
            // give start+10s and length 5s. Old 15s and new 10s give start+10s and length -5s.
            if (oldLength.HasValue)
            {
                if (oldLength.Value > length)
                {
                    // base consists of old length
                    baseOldLength = length;
                    // new length is the delta
                    length -= oldLength.Value;
                }
                else
                {
                    // base consits of old length
                    baseOldLength = oldLength.Value;
                    // new length is the delta
                    length -= oldLength.Value;
                }
            }

            // Names, product and company are trimmed and lower-cased, and nulls become empty.
            // Description is only trimmed, so its case is kept.
            var ret = new RawFullApplicationActivity
            {
                Id = e.Id,
                UserId = e.UserId,
                // add old length if needed
                StartOf = e.StartOf.Add(baseOldLength),
                Length = length,
                Title = e.Title,
                OriginalFileName = (e.OriginalFileName ?? "").Trim().ToLower(),
                ProductName = (e.ProductName ?? "").Trim().ToLower(),
                Company = (e.Company ?? "").Trim().ToLower(),
                Description = (e.Description ?? "").Trim(),
                IconHash = e.IconHash,
                Private = @private
            };

            // use fallbacks
            if (String.IsNullOrWhiteSpace(ret.Title))
            {
                // A blank title is built from the normalized file, product and company names.
                // Empty parts still leave their separating spaces.
                ret.Title = ret.OriginalFileName + " " + ret.ProductName
                                         + " " + ret.Company;
            }

            return ret;
        }

        /// <summary>
        /// This is an iterator, so nothing runs and no exception is thrown until the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<RawFullApplicationActivity> ToFull(this RawApplicationActivity e)
        {
            // no action is handled as insert
            if (String.IsNullOrEmpty(e.Action))
            {
                yield return e.ToFull(e.Length, e.Private);
                yield break;
            }

            // Action matching ignores case and surrounding whitespace.
            var action = e.Action.Trim().ToUpper();
            switch (action)
            {
                case "UPDATE":

                    bool oldPrivate;

                    // Missing old values fall back to the current ones, so a null OldPrivate never
                    // counts as a change to private.
                    oldPrivate = e.OldPrivate ?? e.Private;

                    // calculate differences (private)
                    var oldLenPrivate = e.OldLength ?? e.Length;

                    // the ones that are moved to private
                    if (e.Private && !oldPrivate)
                    {
                        // old length need to be negative
                        yield return e.ToFull(oldLenPrivate.Negate(), false);

                        // old length is applied again as private
                        yield return e.ToFull(oldLenPrivate, true);
                    }
                    // the ones that are moved back to public
                    else if (!e.Private && oldPrivate)
                    {
                        // old length need to be negative as private
                        yield return e.ToFull(oldLenPrivate.Negate(), true);

                        // old length is applied again as public
                        yield return e.ToFull(oldLenPrivate, false);
                    }

                    // final push that works with all combination
                    if (e.Length != e.OldLength)
                    {
                        // Runs whenever the length changed, including after the private pair
                        // above. A null OldLength compares unequal here, so it still emits a
                        // record with a zero delta.
                        yield return e.ToFull(e.Length, e.Private, oldLenPrivate);
                    }

                    break;
                // Same result as a missing action.
                case "INSERT":
                    yield return e.ToFull(e.Length, e.Private);
                    break;
                default:
                    // Any other action stops enumeration. Records already yielded for this row
                    // stay with the caller.
                    throw new InvalidOperationException(" Invalid trigger action: " + action);
            }
        }
    }
}
