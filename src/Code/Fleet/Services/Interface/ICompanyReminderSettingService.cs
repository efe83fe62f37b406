/*
 * Company reminder settings for service reminders, newsletter templates and service codes. They
 * are read as paged lists by company and saved through Post methods that each take their own
 * model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyReminderSettingService : IService
    {
        Task<IResult<T>> PostReminderSettingsId<T>(SendReminderModel sendReminderModel);
        Task<PaginatedResult<T>> GetByServiceReminderId<T>(BaseModel baseModel, int CompanyId);
        Task<IResult<T>> PostServiceReminderId<T>(ServiceReminderModel item);
        Task<PaginatedResult<T>> GetByNewLetterId<T>(BaseModel baseModel, int CompanyId);
        Task<IResult<T>> PostNewLetterId<T>(NewsLetterTemplateModel item);
        Task<PaginatedResult<T>> GetCompanyServiceReminder<T>(BaseModel baseModel, int CompanyId);
        /// <summary>
        /// Delete takes the item plus a company id and service code as strings, although the reads
        /// take CompanyId as an int.
        /// </summary>
        Task<IResult<T>> DeleteCompanyServiceReminder<T>(ServiceRemindersList DeleteItem, string CompanyId, string ServiceCode);
        Task<PaginatedResult<T>> GetServiceCode<T>(BaseModel baseModel);
        Task<PaginatedResult<T>> GetByServiceCodeReminder<T>(BaseModel baseModel, string CompanyId, string SCode);
    }
}
