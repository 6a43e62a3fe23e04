/*
 * Builds an event dispatcher over a mediator that handles only OrderPlaced, then dispatches one
 * handled and one unhandled event and prints each returned Result.
 */
#:project ../src/Velreza.Events.Mediator.csproj
using Velreza.Events;
using Velreza.Events.Mediator;
using Velreza.Mediator;
using Velreza.Result;

var dispatcher = new MediatorEventDispatcher(new OrderMediator());
Console.WriteLine(await dispatcher.DispatchAsync(new OrderPlaced()));
Console.WriteLine(await dispatcher.DispatchAsync(new OrderShipped()));

sealed record OrderPlaced : IDomainEvent, IRequest<Result>;

sealed record OrderShipped : IDomainEvent, IRequest<Result>;

sealed class OrderMediator : IMediator
{
    /// <summary>
    /// The double cast through object turns a Result into the generic TResponse; OrderShipped
    /// reaches the throw instead.
    /// </summary>
    public Task<TResponse> SendAsync<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken) =>
        request is OrderPlaced
            ? Task.FromResult((TResponse)(object)Result.Success())
            : throw new MediatorNoHandlerException($"No handler for {request.GetType().Name}.");
}
