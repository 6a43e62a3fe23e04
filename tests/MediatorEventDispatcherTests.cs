/*
 * Tests the dispatcher against a private mediator that casts each request to Ping and returns the
 * result of its Handle delegate, so each case picks the outcome by the delegate it passes. Handler
 * results must come back as the same instance, failures must come back as errors, and cancellation
 * and null must still throw.
 */
using Velreza.Mediator;
using Velreza.Result.Errors;
using Xunit;

namespace Velreza.Events.Mediator.Tests;

using Result = Velreza.Result.Result;

public sealed class MediatorEventDispatcherTests
{
    private sealed record Ping(Func<Result> Handle) : IDomainEvent, IRequest<Result>;

    private sealed record Other : IDomainEvent;

    private sealed class Mediator : IMediator
    {
        public Task<TResponse> SendAsync<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken) =>
            Task.FromResult((TResponse)(object)((Ping)(object)request).Handle());
    }

    private readonly MediatorEventDispatcher _dispatcher = new(new Mediator());

    [Fact]
    public async Task DispatchAsync_ReturnsHandlerResult()
    {
        var result = Result.Success();
        Assert.Same(result, await _dispatcher.DispatchAsync(new Ping(() => result)));
    }

    [Fact]
    public async Task DispatchAsync_ReturnsFailuresAsErrors()
    {
        // Other implements no IRequest, so it is expected to give INVALID_EVENT. A
        // MediatorNoHandlerException is expected to map to NO_HANDLER, and any other exception to
        // be wrapped in an ExceptionError.
        Assert.Equal("INVALID_EVENT", (await _dispatcher.DispatchAsync(new Other())).Failure?.Code);
        Assert.Equal("NO_HANDLER", (await _dispatcher.DispatchAsync(new Ping(() => throw new MediatorNoHandlerException("none")))).Failure?.Code);
        Assert.IsType<ExceptionError>((await _dispatcher.DispatchAsync(new Ping(() => throw new Exception()))).Failure);
    }

    [Fact]
    public async Task DispatchAsync_ThrowsForCancellationAndNull()
    {
        await Assert.ThrowsAsync<OperationCanceledException>(() => _dispatcher.DispatchAsync(new Ping(() => throw new OperationCanceledException())));
        // An already-cancelled token must throw even though this handler would succeed.
        await Assert.ThrowsAsync<OperationCanceledException>(() => _dispatcher.DispatchAsync(new Ping(Result.Success), new CancellationToken(true)));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _dispatcher.DispatchAsync(null!));
    }
}
