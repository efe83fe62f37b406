/*
 * Gives callers of the vehicle-data API only POST, answered as IResult.
 */
using Infrastructure.Wrapper;

namespace Infrastructure.Managers
{
    public interface ISchwackeApiServices
    {
        Task<IResult<T>> Post<T>(string url, object model);
    }
}
