namespace Garvanex.Shell.Views
{
    /// <summary>
    /// Типы групп страниц
    /// </summary>
    public enum PageGroupType
    {
        /// <summary>
        /// Обычная
        /// </summary>
        Default = 0
    }
}
