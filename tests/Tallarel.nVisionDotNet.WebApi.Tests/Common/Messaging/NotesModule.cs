/*
 * A minimal module for the messaging tests. Adding a note raises a creation event, and the event's
 * handler schedules an async command. The outbox dispatcher later runs that command, which stamps
 * the note with the calling user's id. The validator rejects empty text before the add handler
 * runs. The handlers only change tracked entities, because the unit of work saves them. NotesHost
 * builds the app with short pull and timeout settings, creates the tables in a schema unique to
 * the run, captures error logs in a list, and drops the schema when it is disposed.
 */
using FluentValidation;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Common.Messaging;

// A small module ("WebApi", after this namespace) joined the way the program joins its modules:
// common services, a BaseDbContext with its unit of work and outbox, handlers found by MediatR.

public sealed class Note : AggregateRoot<Guid>
{
    /// <summary>
    /// The parameterless constructor lets EF Core materialize rows. Code creates notes only through
    /// Create.
    /// </summary>
    private Note() { }

    public string Text { get; private set; } = "";
    public int? ProcessedBy { get; private set; }

    public static Note Create(string text)
    {
        var note = new Note { Id = Guid.NewGuid(), Text = text };
        // Publishing the event here is what later leads NoteCreatedEventHandler to schedule the
        // processing command.
        note.PublishEvent(new NoteCreatedEvent(note.Id));
        return note;
    }

    public void MarkProcessed(int userId) => ProcessedBy = userId;
}

public sealed class NoteCreatedEvent(Guid entityId) : DomainEvent(entityId);

public sealed record AddNoteCommand(string Text) : ICommand<Guid>;

public sealed class AddNoteCommandValidator : AbstractValidator<AddNoteCommand>
{
    /// <summary>
    /// An empty string fails this rule, which is what the invalid-command test relies on.
    /// </summary>
    public AddNoteCommandValidator() => RuleFor(x => x.Text).NotEmpty();
}

public sealed class AddNoteCommandHandler(NotesDbContext dbContext) : ICommandHandler<AddNoteCommand, Guid>
{
    /// <summary>
    /// The handler only adds the note to the context. The unit of work saves it after the handler
    /// returns, and the client-side Guid is already known, so it can be returned immediately.
    /// </summary>
    public Task<Guid> Handle(AddNoteCommand command, CancellationToken cancellationToken)
    {
        var note = Note.Create(command.Text);
        dbContext.Notes.Add(note);
        return Task.FromResult(note.Id);
    }
}

public sealed record GetNoteTextQuery(Guid Id) : IQuery<string?>;

public sealed class GetNoteTextQueryHandler(NotesDbContext dbContext) : IQueryHandler<GetNoteTextQuery, string?>
{
    /// <summary>
    /// Returns null when no note has that id.
    /// </summary>
    public Task<string?> Handle(GetNoteTextQuery query, CancellationToken cancellationToken) =>
        dbContext.Notes.Where(x => x.Id == query.Id).Select(x => x.Text).SingleOrDefaultAsync(cancellationToken);
}

public sealed class NoteCreatedEventHandler(ICommandScheduler commandScheduler) : IDomainEventHandler<NoteCreatedEvent>
{
    /// <summary>
    /// Scheduling goes through the outbox, so processing runs later on the dispatcher and not
    /// inside the caller's request.
    /// </summary>
    public Task Handle(NoteCreatedEvent notification, CancellationToken cancellationToken) =>
        commandScheduler.ScheduleAsync(new ProcessNoteAsyncCommand(notification.EntityId));
}

public sealed record ProcessNoteAsyncCommand(Guid NoteId) : IAsyncCommand;

public sealed class ProcessNoteAsyncCommandHandler(NotesDbContext dbContext, CallContext callContext)
    : ICommandHandler<ProcessNoteAsyncCommand>
{
    /// <summary>
    /// Static, so the flag survives across the handler instances the retries create.
    /// Interlocked.Exchange returns 0 only on the first call, so each text is slowed exactly once
    /// per process.
    /// </summary>
    private static int _stuck;
    private static int _cancelled;

    public async Task Handle(ProcessNoteAsyncCommand command, CancellationToken cancellationToken)
    {
        var note = await dbContext.Notes.SingleAsync(x => x.Id == command.NoteId, cancellationToken);
        // This note's first attempt outlasts the command timeout and its grace, as a stuck handler does.
        if (note.Text == "stuck once" && Interlocked.Exchange(ref _stuck, 1) == 0)
            await Task.Delay(TimeSpan.FromSeconds(5));
        // This note's first attempt stops when the command timeout cancels its token, as a handler that honours it does.
        if (note.Text == "cancelled once" && Interlocked.Exchange(ref _cancelled, 1) == 0)
            await Task.Delay(TimeSpan.FromSeconds(5), cancellationToken);
        // The call context on the dispatcher carries the user stored with the command, which is 7
        // when sent through the tests.
        note.MarkProcessed(callContext.GetUserId());
    }
}

public sealed class NotesDbContext(DbContextOptions<NotesDbContext> options, CallContext callContext)
    : BaseDbContext<NotesDbContext>(options, callContext)
{
    /// <summary>
    /// A random suffix gives each run its own schema in the shared test database. The host drops
    /// that schema on dispose.
    /// </summary>
    public static readonly string Schema = "notes_" + Guid.NewGuid().ToString("N")[..8];

    public DbSet<Note> Notes => Set<Note>();

    protected override void OnModelCreating(ModelBuilder builder)
    {
        builder.HasDefaultSchema(Schema);
        // Create already sets the id, so EF Core must not generate one.
        builder.Entity<Note>().Property(x => x.Id).ValueGeneratedNever();
        base.OnModelCreating(builder);
    }
}

/// <summary>
/// The application host with the notes module on the test database, its schema created for the run.
/// </summary>
public sealed class NotesHost : IAsyncLifetime
{
    /// <summary>
    /// The same environment variable and fallback that RunningApp reads.
    /// </summary>
    public static string ConnectionString => Environment.GetEnvironmentVariable("TALLAREL_TEST_DB")
        ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test";

    public WebApplication App { get; private set; } = null!;
    /// <summary>
    /// Written by the logger provider under a lock on this list; readers must take the same lock.
    /// </summary>
    public List<string> Logs { get; } = [];

    public async Task InitializeAsync()
    {
        // Npgsql reads this switch for the whole process, so it is set before any connection
        // opens.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = "Development" });
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        // Pull every 0.5 s with no startup delay, and time commands out after 1 s plus 1 s of
        // grace. These values keep the outbox tests within their 20-second polls and let a 5 s
        // delay count as a timeout.
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["CommandDispatchingSettings:CommandManagerSettings:StartupPullDelay"] = "00:00:00",
            ["CommandDispatchingSettings:CommandManagerSettings:PullInterval"] = "00:00:00.500",
            ["CommandDispatchingSettings:CommandManagerSettings:BackoffPullDelay"] = "00:00:00.100",
            ["CommandDispatchingSettings:DispatchingSettings:CommandTimeout"] = "00:00:01",
            ["CommandDispatchingSettings:DispatchingSettings:GracefulCommandTimeout"] = "00:00:01",
        });
        builder.Logging.AddProvider(new ListLoggerProvider(Logs));
        // The assembly scan on NotesHost's assembly is how the handlers, validator and event
        // handler above are registered.
        builder.Services.AddCommonApplicationServices(builder.Configuration)
            .AddCommonInfrastructureServices(builder.Configuration)
            .AddCommonApplicationServicesFromAssemblyContaining(typeof(NotesHost))
            .AddDbContext<NotesDbContext>(options => options.UseNpgsql(ConnectionString))
            .AddUnitOfWork<NotesDbContext>();
        App = builder.Build();

        await using (var scope = App.Services.CreateAsyncScope())
        {
            var dbContext = scope.ServiceProvider.GetRequiredService<NotesDbContext>();
            // Creates the module's tables, including its schema, in the existing test database.
            await dbContext.GetService<IRelationalDatabaseCreator>().CreateTablesAsync();
        }

        // Started only after the tables exist, because the background dispatcher begins pulling at
        // once.
        await App.StartAsync();
    }

    public async Task DisposeAsync()
    {
        // Stopping first halts the dispatcher before its schema is dropped.
        await App.StopAsync();
        await using (var scope = App.Services.CreateAsyncScope())
        {
            await scope.ServiceProvider.GetRequiredService<NotesDbContext>().Database
                .ExecuteSqlRawAsync($"DROP SCHEMA IF EXISTS {NotesDbContext.Schema} CASCADE");
        }

        await App.DisposeAsync();
    }

    private sealed class ListLoggerProvider(List<string> logs) : ILoggerProvider, ILogger
    {
        public ILogger CreateLogger(string categoryName) => this;
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        /// <summary>
        /// Only Error and above are kept, which includes the log the pipeline writes for a failed
        /// request.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Error;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception,
            Func<TState, Exception?, string> formatter)
        {
            lock (logs) logs.Add(formatter(state, exception));
        }

        public void Dispose() { }
    }
}
