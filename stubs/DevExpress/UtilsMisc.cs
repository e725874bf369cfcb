// Stand-in for the DevExpress WinForms suite: DevExpress.Utils design, serialization, control and animation helpers.
using System;
using System.ComponentModel;

namespace DevExpress.Utils.Design
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SmartTagSearchNestedPropertiesAttribute : Attribute
    {
    }

    public enum SmartTagActionType { None, RefreshAfterExecute, CloseAfterExecute, RefreshBoundsAfterExecute }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = true)]
    public class SmartTagPropertyAttribute : Attribute
    {
        public SmartTagPropertyAttribute() { }
        public SmartTagPropertyAttribute(string displayName, string category) { DisplayName = displayName; Category = category; }
        public SmartTagPropertyAttribute(string displayName, string category, int sortOrder) : this(displayName, category) { SortOrder = sortOrder; }
        public SmartTagPropertyAttribute(string displayName, string category, SmartTagActionType finalAction) : this(displayName, category) { FinalAction = finalAction; }
        public SmartTagPropertyAttribute(string displayName, string category, int sortOrder, SmartTagActionType finalAction) : this(displayName, category, sortOrder) { FinalAction = finalAction; }
        public string DisplayName { get; }
        public string Category { get; }
        public int SortOrder { get; }
        public SmartTagActionType FinalAction { get; }
    }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference, SimpleCollection, NameCollection }

    [Flags]
    public enum XtraSerializationFlags { None = 0, DefaultValue = 1, AutoScaleX = 2, AutoScaleY = 4, Cached = 8, DeserializeCollectionItemBeforeCallSetIndex = 16, LoadOnly = 32, UseAssign = 64, SuppressDefaultValue = 128 }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializablePropertyAttribute(XtraSerializationFlags flags) { Flags = flags; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags) { Visibility = visibility; Flags = flags; }
        /// <summary>
        /// The useCreateItem argument is dropped and only Visibility is set, whereas the DevExpress
        /// attribute keeps it as UseCreateItem.
        /// </summary>
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem) { Visibility = visibility; }
        public XtraSerializablePropertyAttribute(int order) { Order = order; }
        public XtraSerializationVisibility Visibility { get; } = XtraSerializationVisibility.Visible;
        public XtraSerializationFlags Flags { get; }
        public int Order { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyIdAttribute : Attribute
    {
        public XtraSerializablePropertyIdAttribute(int id) { Id = id; }
        public int Id { get; }
    }
}

namespace DevExpress.Utils.Controls
{
    public interface IXtraResizableControl
    {
        event EventHandler Changed;
        System.Drawing.Size MinSize { get; }
        System.Drawing.Size MaxSize { get; }
        bool IsCaptionVisible { get; }
    }
}

namespace DevExpress.Utils.Animation
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public enum PushEffectOptions { FromLeft, FromRight, FromTop, FromBottom }

    public interface ITransition
    {
        Control Control { get; set; }
        BaseTransition TransitionType { get; set; }
    }

    public class BaseTransition
    {
    }

    public class PushTransitionParameters
    {
        public PushEffectOptions EffectOptions { get; set; }
    }

    public class PushTransition : BaseTransition
    {
        public PushTransitionParameters Parameters { get; } = new PushTransitionParameters();
    }

    public class Transition : ITransition
    {
        public Control Control { get; set; }
        public BaseTransition TransitionType { get; set; }
        public bool ShowWaitingIndicator { get; set; }
    }

    public class TransitionCollection : List<Transition>
    {
        public Transition this[Control control]
        {
            get { return Find(t => t.Control == control); }
        }
    }

    public class CustomTransitionEventArgs : EventArgs
    {
        public Image ImageStart { get; set; }
        public Image ImageEnd { get; set; }
        public Rectangle[] Regions { get; set; }
    }

    public delegate void CustomTransitionEventHandler(ITransition transition, CustomTransitionEventArgs e);
    public delegate void TransitionEventHandler(ITransition transition, EventArgs e);

    public class TransitionManager : Component
    {
        private Transition _current;

        public TransitionManager() { }
        public TransitionManager(IContainer container) { container?.Add(this); }

        public event CustomTransitionEventHandler CustomTransition;
        public event TransitionEventHandler BeforeTransitionStarts;
        public event TransitionEventHandler AfterTransitionEnds;

        public TransitionCollection Transitions { get; } = new TransitionCollection();
        public bool ShowWaitingIndicator { get; set; }
        public bool IsTransition { get { return _current != null; } }

        /// <summary>
        /// Both events fire at once, with a CustomTransitionEventArgs whose images and regions stay
        /// null, and no picture of the control is taken; in DevExpress, StartTransition captures
        /// the control's current look so that EndTransition can animate to the new one.
        /// </summary>
        public void StartTransition(Control control)
        {
            _current = Transitions[control] ?? new Transition { Control = control };
            BeforeTransitionStarts?.Invoke(_current, EventArgs.Empty);
            CustomTransition?.Invoke(_current, new CustomTransitionEventArgs());
        }

        /// <summary>
        /// Ending only refreshes the control and raises AfterTransitionEnds. Nothing is animated
        /// and no waiting indicator appears, whatever ShowWaitingIndicator or the transition type
        /// is set to, unlike the DevExpress TransitionManager.
        /// </summary>
        public void EndTransition()
        {
            var t = _current;
            if (t == null) return;
            _current = null;
            t.Control?.Refresh();
            AfterTransitionEnds?.Invoke(t, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Utils.Paint
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Accessibility
{
    public class BaseAccessible
    {
    }

    public class BaseEditAccessible : BaseAccessible { }
    public class PopupEditAccessible : BaseEditAccessible { }
    public class ComboBoxEditAccessible : PopupEditAccessible { }
    public class MemoEditAccessible : BaseEditAccessible { }
    public class TrackBarAccessible : BaseEditAccessible { }
    public class CheckEditAccessible : BaseEditAccessible { }
    public class TextEditAccessible : BaseEditAccessible { }
}

namespace DevExpress.XtraEditors.Popup
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors.Localization
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors.Container
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    internal static class NamespaceMarker
    {
    }
}
