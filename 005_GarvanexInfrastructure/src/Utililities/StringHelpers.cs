namespace Garvanex.Infrastructure.Utililities
{
    public static class StringHelpers
    {
        /// <summary>True when the text holds something other than white space.</summary>
        public static bool IsNotNullOrWhiteSpace(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
