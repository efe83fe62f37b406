/*
 * Lets a manager view and change the channels on which they receive booking updates and
 * newsletters. On initialization the user id is read from session storage and the stored
 * preferences are fetched. Four checkbox flags are derived from those preferences: booking mail,
 * SMS, WhatsApp and newsletter mail. Save turns the flags back into a four-entry update request
 * and posts it. ManagerCommunicationPreferences holds the fetched data, the flags and the
 * notification component the page reports through. Each method catches its own exceptions, logs
 * them with context and shows a generic message.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Configuration;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
namespace Fleet.Pages.Configuration
{
    /// <summary>
    /// Groups the state the page binds to: the raw preference record from the service, the boolean
    /// flags the user edits, and the notification component used for success, validation and error
    /// messages.
    /// </summary>
    public class ManagerCommunicationPreferences
    {
        public CommuncationPreference CommuncationPreference { get; set; } = new CommuncationPreference();
        public DisplayCommunicationPreference DisplayCommunicationPreference { get; set; } = new DisplayCommunicationPreference();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
    }
    public class CommunicationPreferncesBase : ComponentBase
    {
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private ICommunicationPreferencesService CommunicationPreferencesService { get; set; }

        [Inject]
        public IServices ApiServices { get; set; }
        [Inject]
        public ILogger<CommunicationPreferences> Logger { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        private DisplayHelper DisplayHelper { get; set; }

        private readonly string pageName = "CommunicationPrefernces";

        /// <summary>
        /// Filled from session storage in OnInitializedAsync. It is used both as the lookup key in
        /// Load and as ManagerId in Save, and it stays an empty string if the session read throws.
        /// </summary>
        private string AspNetUserId = string.Empty;

        protected readonly ManagerCommunicationPreferences ViewModel = new ManagerCommunicationPreferences();

        protected bool PageProcessing = true;

        private BaseModel baseModel = new BaseModel();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created before anything that can throw, so the catch below and the later catch
                // blocks in Load and Save have a helper to format the error message.
                DisplayHelper = new DisplayHelper(LocalizerComman);

                this.AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Load looks preferences up by AspNetUserId, so it must run only after the session
                // read completes.
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId = this.AspNetUserId }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = this.pageName;
                baseModel.ActionName = "Load";
                // Result.Data replaces the whole record, and the flags below are computed from its
                // CommunicationPreferences collection.
                var result = await CommunicationPreferencesService.GetByAspnetId<CommuncationPreference>(baseModel, AspNetUserId);
                ViewModel.CommuncationPreference = result.Data;

                //Setting Display Values
                ViewModel.DisplayCommunicationPreference.BookingMail = ViewModel.CommuncationPreference.CommunicationPreferences.FirstOrDefault(c => c.CommunicationType.ToLowerInvariant() == "bookingupdates" && c.CommunicationMedium.ToLowerInvariant() == "mail") != null ? true : false;
                // Each flag is true when at least one entry matches both type and medium, compared
                // after ToLowerInvariant so casing does not matter. For example, an entry with
                // type BookingUpdates and medium SMS makes BookingSMS true, while a missing entry
                // leaves the flag false. Only the existence of a match is checked; no other field
                // of the entry is read here.
                ViewModel.DisplayCommunicationPreference.BookingSMS = ViewModel.CommuncationPreference.CommunicationPreferences.FirstOrDefault(c => c.CommunicationType.ToLowerInvariant() == "bookingupdates" && c.CommunicationMedium.ToLowerInvariant() == "sms") != null ? true : false;
                ViewModel.DisplayCommunicationPreference.BookingWhatsApp = ViewModel.CommuncationPreference.CommunicationPreferences.FirstOrDefault(c => c.CommunicationType.ToLowerInvariant() == "bookingupdates" && c.CommunicationMedium.ToLowerInvariant() == "whatsapp") != null ? true : false;
                // Only the mail channel is read for newsletters, so newsletters get a single flag.
                ViewModel.DisplayCommunicationPreference.NewsletterMail = ViewModel.CommuncationPreference.CommunicationPreferences.FirstOrDefault(c => c.CommunicationType.ToLowerInvariant() == "newsletter" && c.CommunicationMedium.ToLowerInvariant() == "mail") != null ? true : false;

            }
            catch (Exception ex)
            {
                // The log includes the fetched record and the current flags, so a failure during
                // derivation can be matched to the data that caused it.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { AspNetUserId = this.AspNetUserId, CommuncationPreference = ViewModel.CommuncationPreference, DisplayCommunicationPreference = ViewModel.DisplayCommunicationPreference }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        protected async Task Save()
        {
            // Declared outside the try so the catch block can log the request as far as it was
            // built.
            UpdateCommunicationPreference updateCommunicationPreference = new UpdateCommunicationPreference();
            updateCommunicationPreference.CommunicationPrefrences = new List<GetCommunicationPreference>();
            try
            {
                updateCommunicationPreference.ManagerId = this.AspNetUserId;
                // Each flag produces exactly one entry whether or not it is checked, with
                // IsSelected carrying the choice. The request therefore lists all four type and
                // medium pairs, and an unchecked box is sent as an explicit false rather than left
                // out.
                if (ViewModel.DisplayCommunicationPreference.BookingMail == true)
                {
                    // These type and medium strings are the mixed-case forms of the values Load
                    // matches in lowercase.
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "BookingUpdates",
                        CommunicationMedium = "Mail",
                        IsSelected = true
                    });
                }
                else
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "BookingUpdates",
                        CommunicationMedium = "Mail",
                        IsSelected = false
                    });
                }
                if(ViewModel.DisplayCommunicationPreference.BookingSMS == true)
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "BookingUpdates",
                        CommunicationMedium = "SMS",
                        IsSelected = true
                    });
                }
                else
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "BookingUpdates",
                        CommunicationMedium = "SMS",
                        IsSelected = false
                    });
                }
                if(ViewModel.DisplayCommunicationPreference.BookingWhatsApp == true)
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "BookingUpdates",
                        CommunicationMedium = "WhatsApp",
                        IsSelected = true
                    });
                }
                else
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "BookingUpdates",
                        CommunicationMedium = "WhatsApp",
                        IsSelected = false
                    });
                }
                if(ViewModel.DisplayCommunicationPreference.NewsletterMail == true)
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "Newsletter",
                        CommunicationMedium = "Mail",
                        IsSelected = true
                    });
                }
                else
                {
                    updateCommunicationPreference.CommunicationPrefrences.Add(new GetCommunicationPreference()
                    {
                        CommunicationType = "Newsletter",
                        CommunicationMedium = "Mail",
                        IsSelected = false
                    });
                }
                updateCommunicationPreference.CommunicationPrefrences = updateCommunicationPreference.CommunicationPrefrences.ToList();

                updateCommunicationPreference.PageName = this.pageName;
                updateCommunicationPreference.ActionName = "Post";
                // Posts the request. The bool payload is not read; only Succeeded and Messages
                // decide what the user sees.
                var result = await CommunicationPreferencesService.Post<bool>(updateCommunicationPreference);
                if (result.Succeeded)
                {
                    // The success message is built from the result and the localized label for
                    // communication preference.
                    ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, Localizer["communicationpreference"]));
                }
                else
                {
                    // On failure only the first message is shown, and a failure with no messages
                    // shows nothing.
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ViewModel?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the manager id with the request as built so far and shows the generic error
                // message; the exception does not propagate to the caller.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { ManagerId = this.AspNetUserId, UpdateCommunicationPreference = updateCommunicationPreference }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

    }
}
