/*
 * Declares a paginated search over logged messages and a read of one e-mail log by int id.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ILogsService : IService
    {
        Task<PaginatedResult<T>> GetAll<T>(SearchMessageModelQuery searchMessageModelQuery);
        Task<IResult<T>> Emaillog<T>(BaseModel baseModel, int Id);
    }
}
