// Stand-in for the unpublished package Velreza.Result.
namespace Velreza.Result
{
    public sealed record Result(Errors.SimpleError? Failure)
    {
        public static Result Success() => new(Failure: null);

        public static Result Error(Errors.SimpleError error) => new(error);
    }
}

namespace Velreza.Result.Errors
{
    public enum ErrorSeverity
    {
        Error
    }

    public record SimpleError(string Message, string Code, ErrorSeverity Severity);

    public sealed record ExceptionError(Exception Exception) : SimpleError(Exception.Message, "EXCEPTION", ErrorSeverity.Error);
}
