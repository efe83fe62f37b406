/*
 * Booking status texts, reached through the nested CommonProperty.BookingStatus class;
 * Additionalwork's value is spelled with a capital W, "AdditionalWork".
 */
namespace Fleet.Constants.CommonProperty
{
    public static class CommonProperty
    {
        public static class BookingStatus
        {
            public const string BookingConfirmed = "BookingConfirmed";
            public const string Additionalwork = "AdditionalWork";
            public const string AtWorkshop = "AtWorkshop";
            public const string BookingCompleted = "BookingCompleted";
        }
    }
}
