/*
 * Backs a Blazor page where a company edits its service reminder and newsletter email templates.
 * On start it reads the company id from session storage and builds fixed default entries: three
 * service reminders and four newsletters, each with localized subject and body text. It then
 * fetches the saved settings and copies them onto the defaults, matching by type. The add* lists
 * are the ones edited and posted, while the fetched lists only supply values. Every step logs
 * failures with context and shows a generic notification instead of throwing.
 */
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Application.Models;
using Blazored.SessionStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Infrastructure.Wrapper;

namespace Fleet.Pages.Configuration
{
    /// <summary>
    /// Code-behind base class for the Reminders page; the markup binds to its protected lists and
    /// calls its Update methods.
    /// </summary>
    public class RemindersBase : ComponentBase
    {
        /// <summary>
        /// Stamped as PageName on baseModel before each fetch and on every item before it is
        /// posted, together with an action name.
        /// </summary>
        private readonly string? pageName = "Reminder";
        /// <summary>
        /// Starts true and is cleared in the finally of OnInitializedAsync, so it ends false even
        /// when loading fails.
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// Copied into each default model when the Bind methods run, so it must be read from
        /// session before Load is called.
        /// </summary>
        protected int CompanyId;
        protected List<ServiceReminderModel> serviceReminderModels = new();
        /// <summary>
        /// The reference is readonly but the contents are not: the Bind methods only append, so
        /// each call to Load adds another set of defaults.
        /// </summary>
        protected readonly List<ServiceReminderModel> addServiceReminderModels = new();
        protected List<NewsLetterTemplateModel> newsLetterTemplateModels = new();
        protected readonly List<NewsLetterTemplateModel> addNewsLetterTemplateModels = new();
        /// <summary>
        /// Fixed when the component is constructed, one day before that moment.
        /// </summary>
        protected readonly DateTime MinPickUpDate = DateTime.Now.AddDays(-1);

        [Inject] private ISessionStorageService SessionStorage { get; set; } = default!;
        [Inject] private GlobalValueState ValueStateManagement { get; set; } = default!;
        [Inject] private ICompanyReminderSettingService CompanyReminderSettingService { get; set; } = default!;
        [Inject] public ILogger<Reminders> Logger { get; set; } = default!;
        /// <summary>
        /// Set after GetNewsLetter to a one-element list holding the first newsletter entry; it has
        /// no value before that.
        /// </summary>
        protected IEnumerable<object> ExpandedNewsItems { get; set; } = default!;
        protected IEnumerable<object> ExpandedReminderItems { get; set; } = default!;
        [Inject] private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; } = default!;
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        private DisplayHelper? DisplayHelper { get; set; }
        /// <summary>
        /// Shared by both fetch calls; each call overwrites ActionName before using it.
        /// </summary>
        private BaseModel baseModel = new();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                PageProcessing = true;
                // Read before Load because BindServiceReminder and BindNewsLetter copy CompanyId
                // into every default entry.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new
                {
                    CompanyId
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }

        }

        protected async Task Load()
        {
            try
            {
                // The defaults must exist before fetching, because the Get methods only update
                // existing entries matched by type. Saved rows whose type has no default are
                // ignored.
                BindServiceReminder();
                BindNewsLetter();
                // Each Get method catches its own errors, so a failed reminder fetch does not stop
                // the newsletter fetch.
                await GetServiceReminder();
                await GetNewsLetter();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new
                {
                    CompanyId
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }

        protected async Task GetServiceReminder()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetServiceReminder";
                // Replaces the fetched list with result.Data. If Data is null, the loop below
                // throws and the catch reports it.
                var result = await CompanyReminderSettingService.GetByServiceReminderId<ServiceReminderModel>(baseModel, CompanyId);
                serviceReminderModels = result.Data;
                foreach (var item in serviceReminderModels)
                {
                    // Copies Subject and Body onto every default with the same
                    // ServiceReminderType. A saved body that is empty, or is only the markup of an
                    // empty paragraph, falls back to the localized template. For example, a saved
                    // ServiceReminder2 with body "<p><br></p>" keeps its saved subject but gets
                    // the default template body.
                    addServiceReminderModels.Where(x => (x.ServiceReminderType == item.ServiceReminderType)).ToList().ForEach(a =>
                    {
                        a.Subject = item.Subject;
                        a.Body = string.IsNullOrEmpty(item.Body) || item.Body == "<p><br></p>" ? Localizer["serviceReminderTemplate"] : item.Body;
                    });
                }
                // Opens the first reminder panel. First throws on an empty list, and
                // BindServiceReminder is what supplies at least one entry.
                ExpandedReminderItems = new List<object>
                {
                    addServiceReminderModels.First()
                };
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetServiceReminder), JsonHelper.ToJson(new
                {
                    CompanyId,
                    serviceReminderModels,
                    ExpandedReminderItems
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }

        protected async Task GetNewsLetter()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetNewsLetter";
                var result = await CompanyReminderSettingService.GetByNewLetterId<NewsLetterTemplateModel>(baseModel, CompanyId);
                newsLetterTemplateModels = result.Data;
                foreach (var item in newsLetterTemplateModels)
                {
                    // Same matching as for service reminders, keyed on NewsLetterType, and it also
                    // sets the send date.
                    addNewsLetterTemplateModels.Where(x => (x.NewsLetterType == item.NewsLetterType)).ToList().ForEach(a =>
                    {
                        a.Subject = item.Subject;
                        a.Body = string.IsNullOrEmpty(item.Body) || item.Body == "<p><br></p>" ? Localizer["newsLetterReminderTemplate"] : item.Body;
                        // The stored DateToSend is converted from UTC to a local date only,
                        // discarding the time for display.
                        a.SendToDate = ConvertToDatetime.ConvertUtcToLocalDateOnly(item.DateToSend);
                    });
                }
                ExpandedNewsItems = new List<object>
                {
                    addNewsLetterTemplateModels.First()
                };
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetNewsLetter), JsonHelper.ToJson(new
                {
                    CompanyId,
                    newsLetterTemplateModels,
                    ExpandedNewsItems
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }

        protected void BindServiceReminder()
        {
            try
            {
                // The three entries differ only by ServiceReminderType and display name. The type
                // string is the key that GetServiceReminder uses to match saved rows.
                addServiceReminderModels.Add(new ServiceReminderModel
                {
                    CompanyId = CompanyId,
                    ServiceReminderType = "ServiceReminder1",
                    ServiceReminderDisplayName = Localizer["firstservicereminder"],
                    Body = Localizer["serviceReminderTemplate"],
                    Subject = Localizer["serviceReminderSubject"]
                });
                addServiceReminderModels.Add(new ServiceReminderModel
                {
                    CompanyId = CompanyId,
                    ServiceReminderType = "ServiceReminder2",
                    ServiceReminderDisplayName = Localizer["secondservicereminder"],
                    Body = Localizer["serviceReminderTemplate"],
                    Subject = Localizer["serviceReminderSubject"]
                });
                addServiceReminderModels.Add(new ServiceReminderModel
                {
                    CompanyId = CompanyId,
                    ServiceReminderType = "ServiceReminder3",
                    ServiceReminderDisplayName = Localizer["thirdservicereminder"],
                    Body = Localizer["serviceReminderTemplate"],
                    Subject = Localizer["serviceReminderSubject"]
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindServiceReminder), JsonHelper.ToJson(new
                {
                    CompanyId,
                    addServiceReminderModels
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }

        protected void BindNewsLetter()
        {
            try
            {
                // Four newsletter entries, each defaulting its send date to the current local time
                // until a saved date overwrites it.
                addNewsLetterTemplateModels.Add(new NewsLetterTemplateModel
                {
                    CompanyId = CompanyId,
                    NewsLetterType = "NewsLetter1",
                    SendToDate = DateTime.Now.ToLocalTime(),
                    NewsLetterDisplayName = Localizer["Newsletter1"],
                    Body = Localizer["newsLetterReminderTemplate"],
                    Subject = Localizer["newLetterReminderSubject"]
                });
                addNewsLetterTemplateModels.Add(new NewsLetterTemplateModel
                {
                    CompanyId = CompanyId,
                    NewsLetterType = "NewsLetter2",
                    SendToDate = DateTime.Now.ToLocalTime(),
                    NewsLetterDisplayName = Localizer["Newsletter2"],
                    Body = Localizer["newsLetterReminderTemplate"],
                    Subject = Localizer["newLetterReminderSubject"],
                });
                addNewsLetterTemplateModels.Add(new NewsLetterTemplateModel
                {
                    CompanyId = CompanyId,
                    NewsLetterType = "NewsLetter3",
                    SendToDate = DateTime.Now.ToLocalTime(),
                    NewsLetterDisplayName = Localizer["Newsletter3"],
                    Body = Localizer["newsLetterReminderTemplate"],
                    Subject = Localizer["newLetterReminderSubject"],
                });
                addNewsLetterTemplateModels.Add(new NewsLetterTemplateModel
                {
                    CompanyId = CompanyId,
                    NewsLetterType = "NewsLetter4",
                    SendToDate = DateTime.Now.ToLocalTime(),
                    NewsLetterDisplayName = Localizer["Newsletter4"],
                    Body = Localizer["newsLetterReminderTemplate"],
                    Subject = Localizer["newLetterReminderSubject"],
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindNewsLetter), JsonHelper.ToJson(new
                {
                    CompanyId,
                    addNewsLetterTemplateModels
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }

        protected async Task UpdateServiceReminder()
        {
            try
            {
                // Holds the Data of the last successful post only, so a later result overwrites an
                // earlier one. Example: first post returns true, third returns false, so the
                // summary reports false. Skipped or failed entries leave it unchanged.
                var valid = false;
                foreach (var item in addServiceReminderModels)
                {
                    item.PageName = pageName;
                    item.ActionName = "Post";
                    item.IsActive = true;
                    // The stamps above are applied to every entry, but entries with an empty body
                    // are not posted.
                    if (string.IsNullOrEmpty(item.Body))
                    {
                        continue;
                    }
                    var result = await CompanyReminderSettingService.PostServiceReminderId<bool>(item);
                    if (result.Succeeded)
                    {
                        valid = result.Data;
                        continue;
                    }
                    // A failed post with messages shows only its first message and moves on to the
                    // next entry. A failure with no messages shows nothing for that entry.
                    if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0])!);
                        continue;
                    }
                }
                // One summary notification after the loop, shown even if validation messages were
                // displayed for some entries.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForUpdate(valid, Localizer["servicereminder"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateServiceReminder), JsonHelper.ToJson(new
                {
                    CompanyId,
                    addServiceReminderModels
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Mirrors UpdateServiceReminder for the four newsletter entries, and also converts each
        /// chosen send date before posting.
        /// </summary>
        protected async Task UpdateNewsLetter()
        {
            try
            {
                var valid = false;
                foreach (var item in addNewsLetterTemplateModels)
                {
                    item.PageName = pageName;
                    item.ActionName = "Post";
                    item.IsActive = true;
                    if (string.IsNullOrEmpty(item.Body))
                    {
                        continue;
                    }
                    // Only the day of SendToDate is kept and is combined with the current time of
                    // day before conversion to UTC. Example: chosen day D at 09:15 with the local
                    // clock at 14:30 gives D at 14:30 local, which is then converted to UTC.
                    DateTime datetime = Convert.ToDateTime(item.SendToDate);
                    item.DateToSend = ConvertToDatetime.ConvertLocalDateTimeToUtc(datetime.Date.Add(DateTime.Now.TimeOfDay));
                    var result = await CompanyReminderSettingService.PostNewLetterId<bool>(item);
                    if (result.Succeeded)
                    {
                        valid = result.Data;
                        continue;
                    }
                    if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0])!);
                        continue;
                    }
                }
                // Uses the same last-result rule as the service reminder update, so only the final
                // successful post decides the message.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForUpdate(valid, Localizer["Newsletter"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateNewsLetter), JsonHelper.ToJson(new
                {
                    CompanyId,
                    addNewsLetterTemplateModels
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper!.DisplayMessageForExeception());
            }
        }
    }
}
