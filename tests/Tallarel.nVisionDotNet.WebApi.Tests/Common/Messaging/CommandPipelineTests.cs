/*
 * Runs commands and queries of the notes module through MediatR, as user 7 and inside a fresh DI
 * scope for each send, against the NotesHost shared by the class. Together the tests cover:
 * validation before the handler, saving by the unit of work, the domain event that schedules an
 * async command into the outbox, the dispatcher running that command as the original caller, a
 * timed-out first attempt retried in the same row, and the generic repository's grouped paging.
 * Background results are polled for up to 20 seconds.
 */
using System.Linq.Expressions;
using FluentValidation;
using MapsterMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Common.Messaging;

public class CommandPipelineTests(NotesHost host) : IClassFixture<NotesHost>
{
    /// <summary>
    /// The caller that every SendAsync runs as. The outbox row and the processed note are later
    /// expected to carry its user id, 7.
    /// </summary>
    private static readonly CallContext User7 = new(7, false, "session", [], "en", ExecutionContextType.Request);

    /// <summary>
    /// Each send gets its own scope that carries User7, so handlers, the unit of work and the
    /// command scheduler all see that caller. The scope is disposed once the send returns.
    /// </summary>
    private async Task<T> SendAsync<T>(IRequest<T> request)
    {
        await using var scope = host.App.Services.CreateAsyncScopeWithCallContext(User7);
        return await scope.ServiceProvider.GetRequiredService<IMediator>().Send(request);
    }

    [Fact]
    public async Task Command_is_handled_and_saved_by_the_unit_of_work_then_read_by_a_query()
    {
        // The id comes back from one scope and is read in another, which proves that the note was
        // committed and not merely tracked.
        var id = await SendAsync(new AddNoteCommand("hello"));

        Assert.Equal("hello", await SendAsync(new GetNoteTextQuery(id)));
    }

    [Fact]
    public async Task Invalid_command_is_logged_and_refused_before_its_handler_and_nothing_is_saved()
    {
        // The empty text fails the validator's NotEmpty rule, which throws before the handler adds
        // anything.
        await Assert.ThrowsAsync<ValidationException>(() => SendAsync(new AddNoteCommand("")));

        // The lock matches the one the logger provider takes when it appends from other threads.
        lock (host.Logs)
            Assert.Contains(host.Logs, x => x.StartsWith("An exception occurred in request AddNoteCommand"));
        await using var scope = host.App.Services.CreateAsyncScope();
        // No note with empty text exists, so nothing reached the database.
        Assert.False(await scope.ServiceProvider.GetRequiredService<NotesDbContext>().Notes.AnyAsync(x => x.Text == ""));
    }

    [Fact]
    public async Task Async_command_scheduled_by_a_domain_event_goes_through_the_outbox_and_runs_as_the_caller()
    {
        var id = await SendAsync(new AddNoteCommand("outbox"));

        int? processedBy = null;
        CommandRow? row = null;
        // Polls every 100 ms, up to 200 times, until the outbox row that holds this note's id in
        // its payload is Completed. Each pass uses a new scope so the values are fresh.
        for (var i = 0; i < 200 && row?.CommandStatus != MessageStatus.Completed; i++)
        {
            await Task.Delay(100);
            await using var scope = host.App.Services.CreateAsyncScope();
            var dbContext = scope.ServiceProvider.GetRequiredService<NotesDbContext>();
            processedBy = await dbContext.Notes.Where(x => x.Id == id).Select(x => x.ProcessedBy).SingleAsync();
            row = await dbContext.Set<CommandRow>().AsNoTracking()
                .SingleOrDefaultAsync(x => x.Payload.Contains(id.ToString()));
        }

        Assert.Equal(MessageStatus.Completed, row?.CommandStatus);
        Assert.EndsWith(nameof(ProcessNoteAsyncCommand), row!.CommandType);
        // The row stores the user who scheduled it, and the handler ran under that user, as
        // ProcessedBy shows.
        Assert.Equal(7, row.UserId);
        Assert.Equal(7, processedBy);
    }

    /// <summary>
    /// The handler delays only the first attempt for these texts. The 5 s delay is longer than the
    /// host's 1 s command timeout plus 1 s grace, so the dispatcher must retry.
    /// </summary>
    [Theory]
    [InlineData("stuck once")]
    [InlineData("cancelled once")]
    public async Task Async_command_whose_first_attempt_times_out_completes_on_its_retry_in_the_same_row(string text)
    {
        var id = await SendAsync(new AddNoteCommand(text));

        List<CommandRow> rows = [];
        for (var i = 0; i < 200 && !rows.Any(x => x.CommandStatus == MessageStatus.Completed); i++)
        {
            await Task.Delay(100);
            await using var scope = host.App.Services.CreateAsyncScope();
            rows = await scope.ServiceProvider.GetRequiredService<NotesDbContext>().Set<CommandRow>().AsNoTracking()
                .Where(x => x.Payload.Contains(id.ToString())).ToListAsync();
        }

        // Single shows that the retry reused the timed-out row instead of writing a second one.
        Assert.Equal(MessageStatus.Completed, Assert.Single(rows).CommandStatus);
    }

    [Fact]
    public async Task Grouped_query_of_the_generic_repository_orders_and_pages_the_rows_it_groups()
    {
        // Row order by text is a, a, b. Take = 2 keeps the two "group a" rows, so the page holds
        // one group with a count of 2. Had the groups been paged instead, "group b" would appear
        // as a second item.
        foreach (var text in new[] { "group a", "group b", "group a" })
            await SendAsync(new AddNoteCommand(text));

        await using var scope = host.App.Services.CreateAsyncScope();
        // Built by hand with a default Mapster mapper on the scope's context, so the repository
        // itself is tested and not a registration of it.
        var repository = new GenericRepository<Note, Guid, NotesDbContext>(new Mapper(),
            scope.ServiceProvider.GetRequiredService<NotesDbContext>());
        var page = await repository.GetAsync(new GroupedNotes { Take = 2 }, CancellationToken.None);

        Assert.Equal(new NoteGroup("group a", 2), Assert.Single(page.Items));
    }

    private sealed record NoteGroup(string Text, int Count);

    private sealed class GroupedNotes : ISpecification<Note, NoteGroup, string>
    {
        public int? Skip { get; set; }
        public int? Take { get; set; }
        public Expression<Func<Note, string>> GroupBy => x => x.Text;
        public Expression<Func<IGrouping<string, Note>, NoteGroup>> Selector => g => new NoteGroup(g.Key, g.Count());
        public IEnumerable<IFilter<Note>> AsEnumerableFilters() => [new TextFilter()];
        public IOrder<Note> OrderBy() => new TextOrder();

        private sealed class TextFilter : IFilter<Note>
        {
            /// <summary>
            /// The class fixture's database also holds notes from the other tests, so only this
            /// test's texts are grouped.
            /// </summary>
            public Expression<Func<Note, bool>> Filter => x => x.Text.StartsWith("group ");
        }

        private sealed class TextOrder() : AOrder<Note, string>(true)
        {
            public override Expression<Func<Note, string>> OrderFunc => x => x.Text;
        }
    }
}
