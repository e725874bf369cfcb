/*
 * Holds the lowest and highest config and events version numbers the install tests treat as
 * supported.
 */
namespace Install.Tests
{
    public static class Versions
    {
        public const int MinimalSupportedConfigVersion = 52;
        public const int MaximalSupportedConfigVersion = 100;
        public const int MinimalSupportedEventsVersion = 2;
        public const int MaximalSupportedEventsVersion = 7;
    }
}
