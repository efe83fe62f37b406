/*
 * The outcome shape of every API call: a success flag, messages and typed data.
 */
namespace Infrastructure.Wrapper
{
    public interface IResult
    {
        List<string> Messages { get; set; }
        bool Succeeded { get; set; }
    }

    public interface IResult<T> : IResult
    {
        T Data { get; set; }
    }
}
