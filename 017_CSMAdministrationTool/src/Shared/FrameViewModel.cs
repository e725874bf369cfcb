namespace CSM.Shared
{
    /// <summary>
    /// State of the tool's main frame. ExitCode is what the process returns when the application
    /// shuts down; it stays 0 unless something sets it.
    /// </summary>
    public class FrameViewModel
    {
        public static int ExitCode { get; set; }
    }
}
