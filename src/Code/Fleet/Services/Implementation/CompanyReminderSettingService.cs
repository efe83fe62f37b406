/*
 * Reads and saves a company's reminder settings through IServices across several routes: general
 * settings, service reminders, newsletters, per-service reminders and service codes. Most reads
 * send CompanyId in a parameter object, one also sends a service code, and each save posts its
 * model to the matching route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyReminderSettingService : ICompanyReminderSettingService
    {
        private readonly IServices _apiServices;

        public CompanyReminderSettingService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> PostReminderSettingsId<T>(SendReminderModel sendReminderModel)
            => _apiServices.Post<T>(ApiConstants.CompanyReminderSetting.Base, sendReminderModel);
        /// <summary>
        /// Service reminders and newsletters follow one pairing: a paginated read by CompanyId on a
        /// route, then a Post of the edited model to that same route.
        /// </summary>
        public Task<PaginatedResult<T>> GetByServiceReminderId<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyReminderSetting.ServiceReminder, baseModel.PageName, baseModel.ActionName, new { CompanyId });
        public Task<IResult<T>> PostServiceReminderId<T>(ServiceReminderModel item) => _apiServices.Post<T>(ApiConstants.CompanyReminderSetting.ServiceReminder, item);
        public Task<PaginatedResult<T>> GetByNewLetterId<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyReminderSetting.NewsLetter, baseModel.PageName, baseModel.ActionName, new { CompanyId });
        public Task<IResult<T>> PostNewLetterId<T>(NewsLetterTemplateModel item) => _apiServices.Post<T>(ApiConstants.CompanyReminderSetting.NewsLetter, item);
        public Task<PaginatedResult<T>> GetCompanyServiceReminder<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyReminderSetting.Service, baseModel.PageName, baseModel.ActionName, new { CompanyId });
        /// <summary>
        /// Builds the delete route from the company id as a path segment and passes the service
        /// code as the identifier. CompanyId "3" and ServiceCode "A1" therefore give route {Base}/3
        /// with identifier A1.
        /// </summary>
        public Task<IResult<T>> DeleteCompanyServiceReminder<T>(ServiceRemindersList DeleteItem, string CompanyId, string ServiceCode)
            => _apiServices.Delete<T>($"{ApiConstants.CompanyReminderSetting.Base}/{CompanyId}", ServiceCode);
        /// <summary>
        /// The service code list is read without any parameter object.
        /// </summary>
        public Task<PaginatedResult<T>> GetServiceCode<T>(BaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyReminderSetting.ServiceCode, baseModel.PageName, baseModel.ActionName);
        /// <summary>
        /// Reads on Base with CompanyId and with SCode sent as ServiceCode, the same two values the
        /// delete above uses.
        /// </summary>
        public Task<PaginatedResult<T>> GetByServiceCodeReminder<T>(BaseModel baseModel, string CompanyId, string SCode)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyReminderSetting.Base, baseModel.PageName, baseModel.ActionName, new { CompanyId, ServiceCode = SCode });
    }
}
