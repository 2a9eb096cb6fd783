/*
 * Relational database settings: connection target and credentials, migration and raw-command
 * timeouts, and seeding switches. It also holds three parallel sets of command timeout, connection
 * timeout, lifetime and pool sizes, for user, courier and background connections.
 */
using System;

namespace Tallarel.Core.Domain.Model;

public interface IRdbmsConfig
{
    string Database { get; }

    string DefaultSchema { get; }

    string Host { get; }

    TimeSpan MigrationTimeout { get; }

    string Password { get; }

    int Port { get; }

    TimeSpan RawCommandTimeout { get; }

    bool SeedAutomationData { get; }

    bool SeedInitialData { get; }

    string UserName { get; }

    // user connection variables

    TimeSpan DbCommandTimeout { get; }


    /// <summary>
    /// Connection timeout, lifetime and pool sizes are plain ints whose units the type does not
    /// state, unlike the TimeSpan command timeouts.
    /// </summary>
    int DbConnectionTimeout { get; }

    int DbConnectionLifetime { get; }

    int DbPoolMaxSize { get; }

    int DbPoolMinSize { get; }

    // courier connection variables

    TimeSpan CourierCommandTimeout { get; }


    int CourierConnectionTimeout { get; }

    int CourierConnectionLifetime { get; }

    int CourierPoolMaxSize { get; }

    int CourierPoolMinSize { get; }

    // background connection variables

    TimeSpan BackgroundCommandTimeout { get; }


    int BackgroundConnectionTimeout { get; }

    int BackgroundConnectionLifetime { get; }

    int BackgroundPoolMaxSize { get; }

    int BackgroundPoolMinSize { get; }
}
