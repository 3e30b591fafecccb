/*
 * Holds date format patterns and numeric limits named for page size, batch size and description
 * length.
 */
namespace Devart.Data.QuickBooks
{
    internal static class ApiConstants
    {
        public const string DateFormat = "yyyy-MM-dd";
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
        internal const int MaxPageSize = 1000;
        internal const int BatchSize = 25;
        internal const int MaxDescriptionLength = 65;
    }
}
