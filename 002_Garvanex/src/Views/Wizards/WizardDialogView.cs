/*
 * Shows the view of the wizard view model's current step and animates step changes with a push
 * transition. BindViewModel subscribes to the view model's events and shows the initial step, and
 * each later DisplayStep change swaps in the control that GetView resolves from the step's
 * ViewKind. When EnableTransition is set, TransitionStarted snapshots the shown control and
 * suspends redraw. TransitionCompleted snapshots the new control, picks the push direction from
 * the step indexes, plays the animation and resumes redraw. UnbindViewModel removes the
 * subscriptions and disposes the cached step controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Utils.Animation;

namespace Garvanex.Views.Wizards
{
  /// <summary>
  /// Wizard için dialog view.
  /// </summary>
  public class WizardDialogView : GarvanexXtraView, IDialogView
  {
    public WizardDialogView()
    {
      InitializeComponent();
      _transitionManager.CustomTransition += _transitionManager_CustomTransition;
      _transitionManager.AfterTransitionEnds += _transitionManager_AfterTransitionEnds;
    }

    public WizardViewModelBase WizardViewModel
    {
      get
      {
        return (WizardViewModelBase)ViewModel;
      }
    }
    /// <summary>
    /// The view model is cast directly, so a view model that is not an IDialogViewModel throws
    /// InvalidCastException here.
    /// </summary>
    IDialogViewModel IDialogView.DialogViewModel
    {
      get
      {
        return (IDialogViewModel)ViewModel;
      }
    }
    /// <summary>
    /// The wizard offers no accept or cancel button to its host.
    /// </summary>
    public IButtonControl AcceptButton
    {
      get
      {
        return null;
      }
    }
    public IButtonControl CancelButton
    {
      get
      {
        return null;
      }
    }
    protected override void BindViewModel()
    {
      WizardViewModel.TransitionStarted += WizardViewModelTransitionStarted;
      WizardViewModel.TransitionCompleted += WizardViewModelTransitionCompleted;
      WizardViewModel.PropertyChanged += WizardViewModel_PropertyChanged;

      DisplayView(WizardViewModel.DisplayStep != null ?
        GetView(WizardViewModel.DisplayStep) : null);
    }
    private void WizardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == ReflectionHelpers.GetPropertyName<WizardViewModelBase, WizardStep>(x => x.DisplayStep))
      {
        // Setting DisplayStep to null leaves the current control in place; only UnbindViewModel
        // clears it.
        if (WizardViewModel.DisplayStep != null)
        {
          DisplayView(GetView(WizardViewModel.DisplayStep));
        }
      }
    }
    private void WizardViewModelTransitionCompleted(object sender, TransitionCompletedEventArgs e)
    {
      try
      {
        // For example, going from index 2 to 3 is Forward and pushes from the right, 3 to 2 pushes
        // from the left, and an unchanged index pushes from the top.
        var direction =
          e.OldStepIndex < e.StepIndex ? Direction.Forward :
          e.OldStepIndex > e.StepIndex ? Direction.Backward : Direction.None;

        if (_transitionManager.IsTransition)
        {
          _transitionManager.EndTransition();
        }

        // Nothing is animated when transitions are off or when DisplayStep still equals the step
        // recorded at TransitionStarted; the outer finally resumes redraw in either case.
        if (!EnableTransition || (_step == WizardViewModel.DisplayStep))
        {
          return;
        }

        // This relies on the transition registered for this control being the PushTransition
        // created in InitializeComponent.
        var transition = ((PushTransition)(_transitionManager.Transitions[this].TransitionType));
        switch (direction)
        {
          case Direction.None:
            transition.Parameters.EffectOptions = PushEffectOptions.FromTop;
            break;

          case Direction.Backward:
            transition.Parameters.EffectOptions = PushEffectOptions.FromLeft;
            break;

          case Direction.Forward:
            transition.Parameters.EffectOptions = PushEffectOptions.FromRight;
            break;

          default:
            throw new ArgumentOutOfRangeException("direction", direction, null);
        }

        if (_control != null)
        {
          _image2 = ControlExportHelper.GetControlImage(this);
        }

        // The animation needs both snapshots, so a change to or from a state with no control shown
        // is not animated.
        if (_image1 == null || _image2 == null)
        {
          return;
        }

        try
        {
          // EndTransition always follows StartTransition, even when StartTransition throws.
          _transitionManager.StartTransition(this);
        }
        finally
        {
          _transitionManager.EndTransition();
        }
      }
      finally
      {
        ResumeRedraw(true);
      }
    }
    private void WizardViewModelTransitionStarted(object sender, EventArgs e)
    {
      try
      {
        // This records the step shown before the change, so TransitionCompleted can tell whether
        // DisplayStep actually moved.
        _step = WizardViewModel.DisplayStep;

        if (_transitionManager.IsTransition)
        {
          _transitionManager.EndTransition();
        }

        if (EnableTransition && _control != null)
        {
          _image1 = ControlExportHelper.GetControlImage(this);
        }
      }
      finally
      {
        // Redraw stays suspended from here until TransitionCompleted resumes it, so the two events
        // must arrive as a pair, in that order.
        SuspendRedraw();
      }
    }

    protected override void UnbindViewModel()
    {
      ControlBindings.Clear();
      WizardViewModel.PropertyChanged -= WizardViewModel_PropertyChanged;
      WizardViewModel.TransitionCompleted -= WizardViewModelTransitionCompleted;
      WizardViewModel.TransitionStarted -= WizardViewModelTransitionStarted;
      // Cached controls are disposed here because DisplayView disposes only controls that are not
      // in the cache.
      foreach (var control in _controlCache.Values)
      {
        control.Dispose();
      }

      _controlCache.Clear();
      DisplayView(null);
    }
    protected bool EnableTransition { get; set; }
    /// <summary>
    /// The new control is docked, parented and given the wizard view model before the old one is
    /// detached. The old control loses its view model and parent and is disposed unless it is
    /// cached, so cached step controls are reused when the user returns to them.
    /// </summary>
    private void DisplayView(Control control)
    {
      using (new Updater(WizardViewModel, true))
      {
        if (control != null)
        {
          control.Dock = DockStyle.Fill;
          control.Parent = this;

          var view = control as IView;

          if (view != null)
          {
            view.ViewModel = WizardViewModel;
          }
        }

        if (_control != null)
        {
          var view = _control as IView;

          if (view != null)
          {
            view.ViewModel = null;
          }

          _control.Parent = null;
          if (!_controlCache.ContainsValue(_control))
          {
            _control.Dispose();
          }
        }

        _control = control;
      }
    }

    /// <summary>
    /// The snapshots are released once the transition ends, so each animation starts from fresh
    /// images.
    /// </summary>
    private void _transitionManager_AfterTransitionEnds(ITransition transition, EventArgs e)
    {
      if (_image1 != null)
      {
        _image1.Dispose();
        _image1 = null;
      }

      if (_image2 != null)
      {
        _image2.Dispose();
        _image2 = null;
      }
    }

    /// <summary>
    /// The stored snapshots become the animation's start and end frames; a missing snapshot leaves
    /// that frame to the transition manager.
    /// </summary>
    private void _transitionManager_CustomTransition(ITransition transition, CustomTransitionEventArgs e)
    {
      if (_image1 != null)
      {
        e.ImageStart = _image1;
      }

      if (_image2 != null)
      {
        e.ImageEnd = _image2;
      }
    }

    /// <summary>
    /// Uses the first ViewAttribute on the step's ViewKind enum value; a null step, a non-enum
    /// value or a value without the attribute yields null. Controls are built through the
    /// ViewType's parameterless constructor. With Cache set, the instance is stored per step and
    /// returned on later calls; otherwise each call creates a new control.
    /// </summary>
    protected virtual Control GetView(WizardStep step)
    {
      if (step == null)
      {
        return null;
      }

      var option = step.ViewKind;
      if (!option.GetType().IsEnum)
      {
        return null;
      }

      var attribute = option.GetEnumAttributes<ViewAttribute>().Get(x => x.FirstOrDefault(), null);
      if (attribute == null)
      {
        return null;
      }

      Control control;
      if (!_controlCache.TryGetValue(step, out control))
      {
        control = (Control)Activator.CreateInstance(attribute.ViewType);
        if (attribute.Cache)
        {
          _controlCache.Add(step, control);
        }
      }

      return control;
    }

    #region Dispose Members

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Generated Code

    private IContainer components;
    private TransitionManager _transitionManager;

    private void InitializeComponent()
    {
      var transition = new Transition();
      var pushTransition = new PushTransition();
      _transitionManager = new TransitionManager();
      SuspendLayout();
      // 
      // _transitionManager
      // 
      _transitionManager.ShowWaitingIndicator = false;
      // 
      // transition
      // 
      transition.Control = this;
      transition.TransitionType = pushTransition;
      _transitionManager.Transitions.Add(transition);
      // 
      // SetupWizardDialogView
      // 
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      Name = "SetupWizardDialogView";
      Size = new Size(800, 640);
      ResumeLayout(false);
    }

    #endregion

    #region Fields



    /// <summary>
    /// Keys are WizardStep instances, and since WizardStep does not override equality they match by
    /// reference.
    /// </summary>
    private readonly Dictionary<WizardStep, Control> _controlCache = new Dictionary<WizardStep, Control>();

    private Control _control;
    private WizardStep _step;
    /// <summary>
    /// _image1 holds the snapshot taken before a step change and _image2 the one taken after it.
    /// </summary>
    private Image _image1;
    private Image _image2;

    #endregion
  }
}
