/*
 * The concrete IResult that ApiServices fills. Fail leaves Succeeded at its default of false and
 * sets one message.
 */
namespace Infrastructure.Wrapper
{
    public class Result<T> : IResult<T>
    {
        public List<string> Messages { get; set; } = new List<string>();
        public bool Succeeded { get; set; }
        public T Data { get; set; }

        public static Result<T> Fail(string message) => new Result<T> { Messages = new List<string> { message } };
    }
}
