using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.App.Helper.Convert
{

    /// <summary>
    /// Same conversion as for applications, for website rows. Each record also carries names copied
    /// from the linked application activity.
    /// </summary>
    public static class WebsiteActivityExtensions
    {
        /// <summary>
        /// A missing linked application id becomes Guid.Empty, so converting back never gives null.
        /// </summary>
        public static RawWebsiteActivitySuspended ToSuspended(this RawWebsiteActivity e)
        {
            var ret = new RawWebsiteActivitySuspended()
            {
                LinkedApplicationActivityId = e.LinkedApplicationActivityId ?? Guid.Empty,
                UserId = e.UserId,
                StartOf = e.StartOf,
                Length = e.Length,
                OldLength = e.OldLength,
                Host = e.Host,
                Title = e.Title,
                IconHash = e.IconHash,
                Private = e.Private,
                OldPrivate = e.OldPrivate,
                Action = e.Action,
            };

            return ret;
        }

        /// <summary>
        /// Copies the fields back to a raw row without the Id or the linked navigation object. The
        /// result cannot go through ToFull until LinkedApplicationActivity is set.
        /// </summary>
        public static RawWebsiteActivity ToRaw(this RawWebsiteActivitySuspended e)
        {
            var ret = new RawWebsiteActivity()
            {
                LinkedApplicationActivityId = e.LinkedApplicationActivityId,
                UserId = e.UserId,
                StartOf = e.StartOf,
                Length = e.Length,
                OldLength = e.OldLength,
                Host = e.Host,
                Title = e.Title,
                IconHash = e.IconHash,
                Private = e.Private,
                OldPrivate = e.OldPrivate,
                Action = e.Action,
            };

            return ret;
        }

        //extension for loggedin dtos
        public static RawFullWebsiteActivity ToFull(this RawWebsiteActivity e, TimeSpan length, bool @private, TimeSpan? oldLength = null)
        {
            // baseOldLength not set == delta maybe not sent == no changes
            TimeSpan baseOldLength = TimeSpan.Zero;
            // Same delta rule as for applications. Old 10s and new 15s give StartOf+10s and Length
            // 5s.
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

            // LinkedApplicationActivity must be non-null here, or building this record throws.
            return new RawFullWebsiteActivity
            {
                Id = e.Id,
                UserId = e.UserId,
                // add old length if needed
                StartOf = e.StartOf.Add(baseOldLength),
                Length = length,
                Host = (e.Host ?? "").Trim().ToLower(),
                // fallback
                Title = String.IsNullOrWhiteSpace(e.Title) ? e.Host : e.Title.Trim(),
                IconHash = e.IconHash,
                Private = @private,
                //row data from application
                OriginalFileName = (e.LinkedApplicationActivity.OriginalFileName ?? "").Trim().ToLower(),
                ProductName = (e.LinkedApplicationActivity.ProductName ?? "").Trim().ToLower(),
                Company = (e.LinkedApplicationActivity.Company ?? "").Trim().ToLower()
            };
        }

        /// <summary>
        /// An iterator: work and exceptions happen only when the result is enumerated.
        /// </summary>
        public static IEnumerable<RawFullWebsiteActivity> ToFull(this RawWebsiteActivity e)
        {
            // no action is handled as insert
            if (String.IsNullOrEmpty(e.Action))
            {
                yield return e.ToFull(e.Length, e.Private);
                yield break;
            }

            var action = e.Action.Trim().ToUpper();
            switch (action)
            {
                // A switch to private emits three records in order. First the old length is
                // removed as public, then the same length is added as private, then a delta
                // follows if the length changed.
                case "UPDATE":

                    bool oldPrivate;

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
                        // Fires when OldLength is null too, since null never equals a length. The
                        // emitted delta is then zero.
                        yield return e.ToFull(e.Length, e.Private, oldLenPrivate);
                    }

                    break;
                case "INSERT":
                    yield return e.ToFull(e.Length, e.Private);
                    break;
                default:
                    // An unknown action throws after any records already yielded.
                    throw new InvalidOperationException(" Invalid trigger action: " + action);
            }
        }

        public static string ConvertHost(this string host)
        {
            // make it lowcase and trim
            host = (host ?? "").Trim().ToLower();

            // remove http(s)://
            if (host.StartsWith("https://")) host = host.Substring(8);
            else if (host.StartsWith("http://")) host = host.Substring(7);

            // remove www. prefix
            if (host.StartsWith("www.")) host = host.Substring(4);

            return host;
        }
    }
}
