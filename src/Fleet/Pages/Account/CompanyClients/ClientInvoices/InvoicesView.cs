/*
 * Holds the state of a Blazor page that lists company invoices in a Telerik grid: paging values,
 * the loaded invoice rows and their total count, fixed year and month choices, and the models used
 * for paged requests and for deleting. This part of the partial class only declares fields and
 * properties with their starting values, so the page begins with Loader true, page number 1 and
 * the shared page size. Nullable warnings are turned off, so reference members may be left null
 * without compiler warnings.
 */
#nullable disable
using Application.Models;
using Fleet.Constants.CommonProperty;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients.ClientInvoices
{
    public partial class InvoicesView
    {
        /// <summary>
        /// The body is empty: every starting value below comes from a field or property
        /// initializer, and those run before this body.
        /// </summary>
        public InvoicesView()
        {

        }
        /// <summary>
        /// This is not marked as a parameter here, so it keeps its default value unless code
        /// assigns it. A default EventCallback carries no delegate.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        /// <summary>
        /// This starts true, so the page begins in its loading state until code sets it to false.
        /// </summary>
        public bool Loader = true;
        public bool IsDeleteConfirmDialogVisible { get; set; }

        // Page Name
        public string PageName = nameof(InvoicesBase);
        // This two parameter used for laod data on the basis of Page Number and Page Size
        public int PageNumber = 1;
        /// <summary>
        /// Together with PageNumber, this sets which slice of records a request covers. With a page
        /// size of 10, page 1 covers records 1 to 10 and page 3 covers records 21 to 30.
        /// </summary>
        public int PageSize = ConstantVariables.PageSize;
        /// <summary>
        /// This starts as a new instance, so it is not null before any other reference is assigned
        /// to it.
        /// </summary>
        public TelerikNotification NotificationComponent { get; set; } = new();
        public int TotalRecord { get; set; }
        public List<GetAllCompanyInvoiceResponseModel> GetAllCompanyInvoiceResponse = new();
        public List<MetaDataModel> InvoiceBusinessTypes = new();
        /// <summary>
        /// This is a fixed list of eleven years, 2016 through 2026 inclusive. Each entry's Id is
        /// the year as a number, and its value and display text are the same year as a string. A
        /// later year needs a new entry here.
        /// </summary>
        public List<MetaDataModel> RaisedOnYears = new()
        {
            new MetaDataModel()
            {
                MetadataValue = "2016",
                DisplayValue = "2016",
                Id = 2016
            },
             new MetaDataModel()
             {
                 MetadataValue = "2017",
                 DisplayValue = "2017",
                 Id = 2017
             },
             new MetaDataModel()
             {
                 MetadataValue = "2018",
                 DisplayValue = "2018",
                 Id = 2018
             },
             new MetaDataModel()
             {
                 MetadataValue = "2019",
                 DisplayValue = "2019",
                 Id = 2019
             },
                new MetaDataModel()
                {
                    MetadataValue = "2020",
                    DisplayValue = "2020",
                    Id = 2020
                },
             new MetaDataModel()
             {
                 MetadataValue = "2021",
                 DisplayValue = "2021",
                 Id = 2021
             },

             new MetaDataModel()
             {
                 MetadataValue = "2022",
                 DisplayValue = "2022",
                 Id = 2022
             },

             new MetaDataModel()
                {
                    MetadataValue = "2023",
                    DisplayValue = "2023",
                    Id = 2023
                },
             new MetaDataModel()
             {
                 MetadataValue = "2024",
                 DisplayValue = "2024",
                 Id = 2024
             },
              new MetaDataModel()
             {
                 MetadataValue = "2025",
                 DisplayValue = "2025",
                 Id = 2025
             },
               new MetaDataModel()
             {
                 MetadataValue = "2026",
                 DisplayValue = "2026",
                 Id = 2026
             },
        };

        /// <summary>
        /// The months run from January to December with Ids 1 to 12, so each Id equals the calendar
        /// month number. The value and display text are both the English month name.
        /// </summary>
        public List<MetaDataModel> RaisedOnMonths = new()
        {
            new MetaDataModel()
            {
                MetadataValue = "January",
                DisplayValue = "January",
                Id = 1
            },
             new MetaDataModel()
            {
                MetadataValue = "February",
                DisplayValue = "February",
                Id = 2
            },
              new MetaDataModel()
            {
                MetadataValue = "March",
                DisplayValue = "March",
                Id = 3
            },
               new MetaDataModel()
            {
                MetadataValue = "April",
                DisplayValue = "April",
                Id = 4
            },
                new MetaDataModel()
            {
                MetadataValue = "May",
                DisplayValue = "May",
                Id = 5
            },
                 new MetaDataModel()
            {
                MetadataValue = "June",
                DisplayValue = "June",
                Id = 6
            },
                  new MetaDataModel()
            {
                MetadataValue = "July",
                DisplayValue = "July",
                Id = 7
            },
                  new MetaDataModel()
            {
                MetadataValue = "August",
                DisplayValue = "August",
                Id = 8
            },
                  new MetaDataModel()
            {
                MetadataValue = "September",
                DisplayValue = "September",
                Id = 9
            },

                  new MetaDataModel()
            {
                MetadataValue = "October",
                DisplayValue = "October",
                Id = 10
            },

                  new MetaDataModel()
            {
                MetadataValue = "November",
                DisplayValue = "November",
                Id = 11
            },
                  new MetaDataModel()
            {
                MetadataValue = "December",
                DisplayValue = "December",
                Id = 12
            },
        };
        public BaseModel DeleteItem = new BaseModel();
        /// <summary>
        /// A single instance is created with the page. The same object stays in this field until
        /// code replaces it, so values set on it carry over from one request to the next.
        /// </summary>
        public GetAllCompanyClientInvoicesQueryRequestModel PaginatedPostRequest = new GetAllCompanyClientInvoicesQueryRequestModel();
        /// <summary>
        /// This starts as a new grid object, so the field is never null before the rendered grid is
        /// assigned to it.
        /// </summary>
        public TelerikGrid<GetAllCompanyInvoiceResponseModel> GridRef { get; set; } = new TelerikGrid<GetAllCompanyInvoiceResponseModel>();
        public BaseModel BaseRequest = new BaseModel();
    }
}
