/*
 * Provides a base for contexts that carry an Origin. Culture, time zone and current UTC time are
 * read from the running process on every access. Subclasses supply SetJob and SetNVision, and
 * Origin holds its default value until assigned.
 */
using System;
using System.Globalization;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.Domain
{
  /// <inheritdoc cref="IOriginContext{TOrigin,TUser}" />
  public abstract class OriginContext<TOrigin, TUser> : IOriginContext<TOrigin, TUser> where TOrigin : IOrigin<TUser>
    where TUser : CoreUser
  {
    #region Public Properties

    public CultureInfo Culture => CultureInfo.CurrentCulture;
    public TimeZoneInfo TimeZone => TimeZoneInfo.Local;
    public DateTime UtcNow => DateTime.UtcNow;

    public TOrigin Origin { get; set; }

    #endregion

    #region Constructor

    protected OriginContext()
    {
    }

    #endregion
   

    #region Public Methods

    /// <inheritdoc cref="IOriginCoreContext.SetJob" />
    public abstract void SetJob();

    /// <inheritdoc cref="IOriginCoreContext.SetNVision" />
    public abstract void SetNVision();

    #endregion
  }
}
