// Stand-in for the unpublished package Velreza.Mediator.
namespace Velreza.Mediator;

public interface IRequest<TResponse>;

public interface IMediator
{
    Task<TResponse> SendAsync<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken = default);
}

public sealed class MediatorNoHandlerException(string message) : Exception(message);
