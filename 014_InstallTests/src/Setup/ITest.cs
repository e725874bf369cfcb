namespace Garvanex.Infrastructure.Setup
{
    /// <summary>
    /// One prerequisite check. Run performs it and leaves the outcome in Passed and Message.
    /// </summary>
    public interface ITest
    {
        string Title { get; }
        string Message { get; }
        bool Passed { get; }

        void Run();
    }
}
