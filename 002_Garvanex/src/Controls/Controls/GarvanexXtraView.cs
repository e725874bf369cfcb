/*
 * Hosts a view model inside a DevExpress user control and runs the control's bind and unbind steps
 * around it. The ViewModel setter, OnLoad and OnHandleDestroyed all go through
 * BindViewModelInternal and UnbindViewModelInternal. These act only while a window handle exists
 * and a view model is set. A view model assigned before the handle exists is therefore bound at
 * load, and unbound when the handle is destroyed. Subclasses override BindViewModel and
 * UnbindViewModel. Listeners use the five events, which fire in a fixed order around each bind and
 * unbind.
 */
namespace Garvanex.Controls.Controls
{
  using System;
  using System.ComponentModel;

  using Garvanex.Infrastructure.Bindings;
  using Garvanex.Infrastructure.Tools;
  using Garvanex.Infrastructure.Utililities.Controls;

  using DevExpress.XtraEditors;

  public class GarvanexXtraView : GarvanexXtraUserControl, IView
   {
     
    private object _viewModel;

    /// <summary>
    /// When set, ViewModel accepts only instances of this type or null. When null, any object is
    /// accepted.
    /// </summary>
    public Type ViewModelType { get; protected set; }

    public bool IsBound { get; private set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public object ViewModel
    {
      get
      {
        return _viewModel;
      }

      set
      {
        // Assigning the same or an equal object returns at once, so an unchanged view model is not
        // unbound and bound again.
        if (Equals(_viewModel, value))
        {
          return;
        }

        if (ViewModelType != null && value != null && !ViewModelType.IsInstanceOfType(value))
        {
          throw new Exception(string.Format("Unsupported type {0}. Expected type {1}", value.GetType(), ViewModelType));
        }

        // The old model is unbound before the field changes and the new one is bound after it, so
        // UnbindViewModel always sees the model it bound. Redraw and layout are suspended until
        // both steps finish.
        using (this.NoRedraw())
        {
          using (this.NoLayout(true))
          {
            UnbindViewModelInternal();
            _viewModel = value;
            OnViewModelChanged();
            BindViewModelInternal();
          }
        }
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Binds a view model that was set before the handle existed, since the setter's bind call
      // was skipped then.
      BindViewModelInternal();
    }

    protected override void OnFirstLoad()
    {
      base.OnFirstLoad();
      using (this.NoRedraw())
      {
        using (this.NoLayout(true))
        {
          Tools.ParseControl(this);
        }
      }
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
      // Unbinds before the base handler runs, while IsHandleCreated still lets
      // UnbindViewModelInternal act.
      UnbindViewModelInternal();
      base.OnHandleDestroyed(e);
    }

    private void BindViewModelInternal()
    {
      if (IsHandleCreated && _viewModel != null)
      {
        using (this.NoRedraw())
        {
          using (this.NoLayout(true))
          {
            // Fixed order: the Binding event, then the subclass's BindViewModel, then IsBound
            // becomes true, then the Bound event.
            OnViewModelBinding();
            BindViewModel();
            IsBound = true;
            OnViewModelBound();
          }
        }
      }
    }

    private void UnbindViewModelInternal()
    {
      if (IsHandleCreated && _viewModel != null)
      {
        using (this.NoRedraw())
        {
          using (this.NoLayout(true))
          {
            // Mirror of binding: the Unbinding event, UnbindViewModel, IsBound becomes false, then
            // the Unbound event.
            OnViewModelUnbinding();
            UnbindViewModel();
            IsBound = false;
            OnViewModelUnbound();
          }
        }
      }
    }

    public event EventHandler ViewModelUnbound;
    public event EventHandler ViewModelBound;
    public event EventHandler ViewModelBinding;
    public event EventHandler ViewModelUnbinding;
    public event EventHandler ViewModelChanged;

    protected virtual void BindViewModel()
    {
    }

    protected virtual void UnbindViewModel()
    {
    }

    protected virtual void OnViewModelUnbound()
    {
      // Copying the delegate to a local keeps the null check and the call on the same list, even
      // if a handler unsubscribes in between.
      var handler = ViewModelUnbound;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void OnViewModelBound()
    {
      var handler = ViewModelBound;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void OnViewModelBinding()
    {
      var handler = ViewModelBinding;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void OnViewModelUnbinding()
    {
      var handler = ViewModelUnbinding;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void OnViewModelChanged()
    {
      var handler = ViewModelChanged;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }
  }
}
