/*
 * Sets a booking's inCartStatus by building a JSON Patch document and sending it through
 * IBookingService.GarageAppointmentDateTime, then reduces the reply to whether it succeeded.
 */
using Application.Models;
using Fleet.Services.Interface;
using Newtonsoft.Json;

namespace Fleet.Helper
{
    /// <summary>
    /// Calls shared by the booking steps: records how far an in-cart booking got.
    /// </summary>
    public class CommonAPIServiceCallMethod
    {
        private readonly IBookingService bookingService;

        public CommonAPIServiceCallMethod(IBookingService bookingService)
        {
            this.bookingService = bookingService;
        }

        public async Task<bool> BookingInCartStatusUpdate(string pageName, int bookingId, string inCartStatus)
        {
            // A single JSON Patch add operation; add replaces an existing /inCartStatus member, so
            // repeated calls overwrite the earlier status.
            var patch = new[] { new { op = "add", path = "/inCartStatus", value = inCartStatus } };
            var model = new PatchBaseModel { PageName = pageName, ActionName = "Patch", PatchRequestBody = JsonConvert.SerializeObject(patch) };
            var result = await bookingService.GarageAppointmentDateTime<int>(model, bookingId);
            // Only Succeeded is returned; the int payload and any messages are dropped.
            return result.Succeeded;
        }
    }
}
