/*
 * Holds one icon choice, an icon id and a tint color, as a grid-editable object whose setters go
 * through SetProperty so PropertyChanged reports each change. GarvanexGeoDoor's property adapter
 * keeps six of these and rebuilds a door BitmapInfo from one whenever it changes.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;

using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show the object as an expandable node with
    /// its own sub-properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BitmapInfoUiProperties : PropertyChangedNotifier
    {
        private Color _iconColor;
        private string _iconId;

        [EditorControl(typeof(RepositoryItemColorEdit), true), Category("Appearance"), Display(Name = "GarvanexUiProperties_IconColor", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 1), UsedImplicitly]
        public Color IconColor
        {
            get { return _iconColor; }
            set { SetProperty(ref _iconColor, value, "IconColor"); }
        }

        /// <summary>
        /// Browsable(false) keeps IconId out of the listed sub-properties, yet the door adapter
        /// still seeds it and reads it back.
        /// </summary>
        [EditorControl(typeof(CustomRepositoryItem<DynamicIconEditor>), true), Browsable(false), Category("Appearance"), Display(Name = "GarvanexUiProperties_Icon", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 0), UsedImplicitly]
        public string IconId
        {
            get { return _iconId; }
            set { SetProperty(ref _iconId, value, "IconId"); }
        }
    }
}
