using System.ComponentModel.DataAnnotations;

namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    /// <summary>
    /// Способы определения движения.
    /// </summary>
    public enum MotionDetectorUpdateMode
    {
        /// <summary>
        /// Неопределенный.
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_None")]
        None,

        /// <summary>
        /// Выключен.
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_Disabled")]
        Disabled,

        /// <summary>
        /// "Аппаратный. Альтернативный. Приоритет скорости."
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_HardwareOrSoftwareHighPerformance")]
        HardwareOrSoftwareHighPerformance,

        /// <summary>
        /// "Аппаратный. Альтернативный. Приоритет качества."
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_HardwareOrSoftwareHighAccuracy")]
        HardwareOrSoftwareHighAccuracy,

        /// <summary>
        /// Аппаратный.
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_Hardware")]
        Hardware,

        /// <summary>
        /// "Программный. Приоритет скорости."
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_SoftwareHighPerformance")]
        SoftwareHighPerformance,

        /// <summary>
        /// "Программный. Приоритет качества."
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "MotionDetectorUpdateMode_SoftwareHighAccuracy")]
        SoftwareHighAccuracy
    }
}
