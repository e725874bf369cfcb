/*
 * Read-only shape of a tree list entry: an Id and a ParentId that link it to its parent, plus the
 * image index, text, enabled flag and preview text.
 */
namespace Garvanex.Controls.Controls
{
    using System;

    using Garvanex.Infrastructure.Annotations;

    public interface ITreeListItem
    {
        #region Public Properties

        [UsedImplicitly]
        Object Id { get; }

        [UsedImplicitly]
        Object ParentId { get; }

        [UsedImplicitly]
        Int32 ImageIndex { get; }

        [UsedImplicitly]
        String Text { get; }

        [UsedImplicitly]
        Boolean IsEnabled { get; }

        [UsedImplicitly]
        String Preview { get; }

        #endregion
    }
}
