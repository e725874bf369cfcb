namespace Garvanex.Infrastructure.Bindings
{
    using System;

    /// <summary>
    /// Contains various options of track change detection supported by the <see cref="ViewModelBase"/> class.
    /// </summary>
    [Flags]
    public enum TrackChangesDetectionOptions
    {
        /// <summary>
        /// No track changes.
        /// </summary>
        None = 0x00000000,

        /// <summary>
        /// Equality comparison between initial and new value.
        /// </summary>
        Compare = 0x00000001,

        /// <summary>
        /// If the setter's value is of the ChangableValue type, then automatically subscribe to the IChangable.IsChanged 
        /// event, if applicable.
        /// <para>
        /// Values that support IChangable will be of the <see cref="ChangableValue"/> type. 
        /// </para>
        /// <para>
        /// When a changable object's IsChanged property becomes true, its owner will automatically become 
        /// "Changed" as well. For example: the changable object is a property and the owner is a ViewModel.
        /// </para>
        /// </summary>
        DetectChangable = 0x00000002,

        /// <summary>
        /// Compare changes and detect chnagable interface changes.
        /// </summary>
        All = Compare | DetectChangable
    }
}
