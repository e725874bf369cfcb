/*
 * A track bar whose repository item can tint the control when its value is marked as changed. Both
 * the control and GarvanexRepositoryItemTrackBar report the same EditorClassInfo, so editors built
 * from the item are Garvanex track bars with the stock view info and painter. Setting IsChanged on
 * the control consults the item's UseChangedBackColor. When that is on, it picks between the
 * item's ChangedBackColor and DefaultBackColor.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexTrackBarControl : TrackBarControl
    {
        /// <summary>
        /// The control and its repository item both return this one registration, so editor
        /// creation resolves to the Garvanex types.
        /// </summary>
        public static readonly EditorClassInfo GarvanexTrackBarControllassInfo = new EditorClassInfo(
            typeof(GarvanexTrackBarControl).Name,
            typeof(GarvanexTrackBarControl),
            typeof(GarvanexRepositoryItemTrackBar),
            typeof(DevExpress.XtraEditors.ViewInfo.TrackBarViewInfo),
            new DevExpress.XtraEditors.Drawing.TrackBarPainter(),
            true,
            EditImageIndexes.TrackBarControl,
            typeof(DevExpress.Accessibility.TrackBarAccessible));

        private bool _isChanged;

        [SmartTagSearchNestedProperties]
        [DXCategory(CategoryName.Properties)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemTrackBar Properties
        {
            // Yields null if the underlying item is not a GarvanexRepositoryItemTrackBar.
            get { return base.Properties as GarvanexRepositoryItemTrackBar; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexTrackBarControllassInfo; }
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // When SetField returns false, nothing else happens and BackColor is not touched.
                if (!PropertyChangedNotifier.SetField(ref _isChanged, value))
                {
                    return;
                }

                // With tinting off, the flag is still stored but the background is left as it is.
                if (!Properties.UseChangedBackColor)
                {
                    return;
                }

                // E.g. with tinting on, true gives the updated-field color (213, 234, 235) and
                // false gives the skin control color captured by the item.
                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }
    }

    public class GarvanexRepositoryItemTrackBar : RepositoryItemTrackBar
    {
        /// <summary>
        /// Both colors are read from UiGlobals once, when the item is constructed, so later skin
        /// changes do not reach them.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private bool _useChangedBackColor;

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexTrackBarControl.GarvanexTrackBarControllassInfo; }
        }

        [DXCategory(CategoryName.Appearance)]
        public Color ChangedBackColor
        {
            get{ return _changedBackColor;}
        }
         [DXCategory(CategoryName.Appearance)]
        public Color DefaultBackColor
         {
             get { return _defaultBackColor; }
         }

        [DefaultValue(false)]
        [DXCategory(CategoryName.Behavior)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                {
                    return;
                }

                // Raises the item's properties-changed notification so that editors using it can
                // refresh.
                OnPropertiesChanged();
            }
        }
    }
}
