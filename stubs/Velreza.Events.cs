// Stand-in for the unpublished package Velreza.Events.
namespace Velreza.Events;

public interface IDomainEvent;

public interface IEventDispatcher
{
    Task<Velreza.Result.Result> DispatchAsync(IDomainEvent domainEvent, CancellationToken cancellationToken = default);
}
