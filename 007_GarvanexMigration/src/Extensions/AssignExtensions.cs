namespace Garvanex.Infrastructure.Extensions
{
    /// <summary>
    /// Lets a chained expression hand its value to a variable on the way, e.g.
    /// <c>new HardCommand(...).AssignTo(out command)</c>.
    /// </summary>
    public static class AssignExtensions
    {
        public static T AssignTo<T>(this T value, out T target)
        {
            target = value;
            return value;
        }
    }
}
