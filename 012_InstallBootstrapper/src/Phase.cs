namespace Install.Bootstrapper
{
    /// <summary>
    /// The engine phase that is running: None between phases.
    /// </summary>
    public enum Phase
    {
        None,
        Detect,
        Plan,
        Apply
    }
}
