/*
 * Stores typed settings as JSON plus a type name, keyed by LocalSettingsKey, behind a cache that
 * all instances share. Get returns a cached value while it is under two minutes old, and otherwise
 * loads the value from the context. Update checks and writes the value, raises a change event when
 * its JSON differs, and refreshes the cache. One static semaphore lets only one load or update run
 * at a time across all instances, while cache hits skip it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;
using Newtonsoft.Json;

namespace Tallarel.HelpDesk.App.Service.Settings
{
	public class LocalSettingsService : ILocalSettingsService
	{
		/// <summary>
		/// Static, so every instance sees the same entries; each entry holds the value and the UTC
		/// time it stops being valid.
		/// </summary>
		private static readonly IDictionary<LocalSettingsKey, (object, DateTime)> _cache = new ConcurrentDictionary<LocalSettingsKey, (object, DateTime)>();
		private static readonly SemaphoreSlim _semaphoreLock = new SemaphoreSlim(1, 1);

		private readonly ILocalSettingsContext _context;
		private readonly IEventBus _eventBus;
		private readonly IOriginContext _originContext;
		private readonly IDateTimeProvider _dateTimeProvider;

		public LocalSettingsService(ILocalSettingsContext context,
			IEventBus eventBus,
			IOriginContext originContext,
			IDateTimeProvider dateTimeProvider)
		{
			_context = context;
			_eventBus = eventBus;
			_originContext = originContext;
			_dateTimeProvider = dateTimeProvider;
		}

		public async Task<object> Get(LocalSettingsKey key, Func<object> defaultValue = null)
		{
			DateTime now = _dateTimeProvider.UtcNow();

			// Checked without the lock, so a fresh hit needs no query; an entry cached at 10:00 is
			// served until 10:02.
			if (_cache.ContainsKey(key))
			{
				var (value, validity) = _cache[key];
				if (now < validity)
					return value;
			}

			await _semaphoreLock.WaitAsync();
			try
			{
				object value = null;

				var setting = await GetSetting(key);
				if (setting != null)
				{
					value = DeserializeObject(setting);
					if (value == null && defaultValue != null)
						value = defaultValue();
				}
				else if (defaultValue != null)
				{
					value = defaultValue();
				}

				// Whatever was resolved is cached, including a default or null, so a missing
				// setting is not queried again for two minutes.
				_cache[key] = (value, GetLifeSpanDate());

				return value;
			}
			finally
			{
				_semaphoreLock.Release();
			}
		}

		public async Task Update(LocalSettingsKey key, object obj)
		{
			if (obj == null)
				throw new ArgumentNullException<object>("Setting value is null");

			await _semaphoreLock.WaitAsync();
			try
			{
				var setting = await GetSetting(key);

				if (setting == null)
				{
					setting = new LocalSetting {Id = key, Type = obj.GetType().AssemblyQualifiedName, IsReadOnly = false};
					_context.LocalSettings.Add(setting);
				}
				else
				{
					if (setting.IsReadOnly)
						throw new ForbiddenException("This setting is read-only");
					// The stored assembly-qualified name must resolve to exactly obj's runtime
					// type, so a subclass is rejected.
					if (Type.GetType(setting.Type) != obj.GetType())
						throw new ArgumentException<Type>("Invalid setting type");
				}

				var value = JsonConvert.SerializeObject(obj);
				// Change is judged by comparing JSON text; the event carries the previously stored
				// value and fires only when the text differs.
				if (setting.Value == null || value != setting.Value)
				{
					var old = DeserializeObject(setting);
					setting.Value = value;
					_eventBus.Trigger(new SettingsValueChanged(key, old, obj, _originContext.Origin));
				}

				_cache[key] = (obj, GetLifeSpanDate());
			}
			finally
			{
				_semaphoreLock.Release();
			}
		}

		private async Task<LocalSetting> GetSetting(LocalSettingsKey key)
		{
			return await _context.LocalSettings.SingleOrDefaultAsync(k => k.Id == key);
		}

		private object DeserializeObject(LocalSetting setting)
		{
			if (setting.Value == null)
				return null;

			var type = Type.GetType(setting.Type);
			return JsonConvert.DeserializeObject(setting.Value, type);
		}

		private DateTime GetLifeSpanDate()
		{
			return _dateTimeProvider.UtcNow().AddMinutes(2);
		}
	}
}
