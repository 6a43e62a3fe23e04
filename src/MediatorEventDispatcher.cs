using Velreza.Events;
using Velreza.Events.Mediator;
using Velreza.Mediator;
using Velreza.Result;
using Velreza.Result.Errors;

namespace Velreza.Events.Mediator;

/// <summary>
/// Dispatches domain events to mediator handlers.
/// Domain events must implement IRequest&lt;Result&gt; to be sent through the mediator.
/// </summary>
public sealed class MediatorEventDispatcher : IEventDispatcher
{
    private readonly IMediator _mediator;

    /// <summary>
    /// Creates a new instance of the event dispatcher.
    /// </summary>
    /// <param name="mediator">The mediator instance.</param>
    public MediatorEventDispatcher(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Dispatches a domain event to the mediator.
    /// </summary>
    /// <param name="domainEvent">The domain event to dispatch.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The result of the dispatch.</returns>
    public async Task<Velreza.Result.Result> DispatchAsync(IDomainEvent domainEvent, CancellationToken cancellationToken = default)
    {
        if (domainEvent == null) throw new ArgumentNullException(nameof(domainEvent));
        // A token that is already cancelled throws before the type check, so no result is returned
        // for it.
        cancellationToken.ThrowIfCancellationRequested();

        // The check is against the runtime type only, so an event not implementing
        // IRequest<Result> is never sent and yields an INVALID_EVENT result instead of an
        // exception.
        if (domainEvent is not IRequest<Velreza.Result.Result> request)
        {
            return Velreza.Result.Result.Error(new SimpleError(
                "Domain event must implement IRequest<Result> (or IRequest) when using MediatorEventDispatcher.",
                "INVALID_EVENT",
                ErrorSeverity.Error));
        }

        try
        {
            return await _mediator.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }
        catch (MediatorNoHandlerException ex)
        {
            return Velreza.Result.Result.Error(new SimpleError(
                ex.Message,
                "NO_HANDLER",
                ErrorSeverity.Error));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            return Velreza.Result.Result.Error(new ExceptionError(ex));
        }
    }
}
