/*
 * Keeps track of the bindings made for one owning component so they can all be torn down together.
 * WinForms Binding objects are attached to a control and grouped per control in DataBindings.
 * Command, action and property-change bindings and plain disposables are grouped per target in
 * Bindings, with plain disposables filed under this instance itself. The Add helpers turn selector
 * expressions into member names through ReflectionHelpers, then build, attach and register a
 * binding in one step. Clear detaches and disposes the tracked items, and Dispose runs Clear once,
 * either when called directly or when the owner raises Disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class ComponentBindings : IDisposable
    {
        /// <summary>
        /// Disposable bindings grouped by their target object; plain disposables from
        /// Register(IDisposable) are keyed by this instance. Each list keeps registration order,
        /// which Clear disposes in reverse.
        /// </summary>
        public readonly Dictionary<object, IList<IDisposable>> Bindings = new Dictionary<object, IList<IDisposable>>();
        /// <summary>
        /// WinForms bindings grouped by the control they are attached to, used by Clear to empty
        /// each control's DataBindings collection.
        /// </summary>
        public readonly Dictionary<Control, IList<Binding>> DataBindings = new Dictionary<Control, IList<Binding>>();

        /// <summary>
        /// Hooking the owner's Disposed event ties the lifetime of every registered binding to the
        /// owner; a null owner throws here on the event access.
        /// </summary>
        public ComponentBindings(IComponent owner)
        {
            Owner = owner;
            owner.Disposed += owner_Disposed;
        }

        public IComponent Owner { get; private set; }
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Guarded by IsDisposed so repeated calls, including the one made from owner_Disposed
        /// after a direct Dispose, do nothing. OnDisposing runs after Clear and before the flag is
        /// set.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) return;

            Clear();
            OnDisposing();
            IsDisposed = true;
        }

        /// <summary>
        /// The handler is detached first so the owner no longer references this instance, then the
        /// normal Dispose path runs.
        /// </summary>
        private void owner_Disposed(object sender, EventArgs e)
        {
            Owner.Disposed -= owner_Disposed;
            Dispose();
        }

        /// <summary>
        /// Groups the binding under its control, creating the list on first use. It does not add
        /// the binding to control.DataBindings, so callers attach it themselves, as the AddBinding
        /// helpers do just before calling this.
        /// </summary>
        public void Register(Binding binding)
        {
            IList<Binding> bindings;
            if (!DataBindings.TryGetValue(binding.Control, out bindings))
            {
                bindings = new List<Binding>();
                DataBindings.Add(binding.Control, bindings);
            }

            bindings.Add(binding);

            // Mono's WinForms binding does not follow INotifyPropertyChanged: the source's change is read here.
            var source = binding.DataSource as INotifyPropertyChanged;
            if (source != null)
                source.PropertyChanged += (o, e) =>
                {
                    // A null or empty property name means every property may have changed, so the
                    // value is reread as well. BindingMemberInfo.BindingField is the last member
                    // of the data member path, so for a path like Customer.Name only changes
                    // reported as Name trigger a reread.
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == binding.BindingMemberInfo.BindingField)
                        binding.ReadValue();
                };
        }

        /// <summary>
        /// Groups the binding under its Target, creating the list on first use; registering the
        /// same binding twice adds it twice.
        /// </summary>
        public void Register(BindingBase binding)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(binding.Target, out bindings))
            {
                bindings = new List<IDisposable>();
                Bindings.Add(binding.Target, bindings);
            }

            bindings.Add(binding);
        }

        /// <summary>
        /// Disposables with no target of their own are all kept in one list keyed by this instance.
        /// </summary>
        public void Register(IDisposable disposable)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(this, out bindings))
            {
                bindings = new List<IDisposable>();
                Bindings.Add(this, bindings);
            }

            bindings.Add(disposable);
        }

        /// <summary>
        /// Does nothing if the target or the binding is not tracked, so an unknown binding is not
        /// disposed. A binding that is found is removed, disposed, and its target entry is dropped
        /// once its list is empty.
        /// </summary>
        public void Unregister(BindingBase binding)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(binding.Target, out bindings))
                return;

            if (!bindings.Remove(binding))
                return;

            binding.Dispose();

            if (bindings.Count == 0)
                Bindings.Remove(binding.Target);
        }

        /// <summary>
        /// Same as the BindingBase overload but looks only in the list keyed by this instance.
        /// </summary>
        public void Unregister(IDisposable disposable)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(this, out bindings))
                return;

            if (!bindings.Remove(disposable))
                return;

            disposable.Dispose();

            if (bindings.Count == 0)
                Bindings.Remove(this);
        }

        /// <summary>
        /// Clears the whole DataBindings collection of each tracked control, which includes any
        /// binding added to that control outside this class. The disposable groups are then
        /// disposed in reverse order, and within each group the items go newest first.
        /// </summary>
        public void Clear()
        {
            foreach (var db in DataBindings)
            {
                var control = db.Key;
                if (control != null)
                    control.DataBindings.Clear();
            }

            DataBindings.Clear();

            // The LINQ Reverse used here, and on each IList below, yields a reversed sequence and
            // leaves the underlying list unchanged.
            foreach (var binding in (Bindings as IEnumerable<KeyValuePair<object, IList<IDisposable>>>).Reverse())
            {
                foreach (var d in binding.Value.Reverse())
                {
                    d.Dispose();
                }
            }

            Bindings.Clear();
        }

        /// <summary>
        /// The handler ignores the property name, so any change on the view model reruns the
        /// action. The action also runs once right away, so the control shows the current state
        /// before any change is raised.
        /// </summary>
        public ActionBinding AddActionBinding<TControl, TViewModel>(TControl control, TViewModel viewModel, Action<TControl, TViewModel> action)
            where TControl : Control
            where TViewModel : INotifyPropertyChanged
        {
            PropertyChangedEventHandler handler = (o, e) => action(control, viewModel);
            action(control, viewModel);

            var result = new ActionBinding(viewModel, control, handler);
            Register(result);
            return result;
        }

        /// <summary>
        /// Reruns the action only when the raised property name exactly matches the selected
        /// property. For x =&gt; x.Title that means a change reported as Title; a null or empty
        /// name does not trigger it.
        /// </summary>
        public ActionBinding AddActionBinding<TControl, TViewModel, TViewModelProperty>(TControl control, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelTriggerPropertySelector, Action<TControl, TViewModel> action)
            where TViewModel : INotifyPropertyChanged
        {
            var triggerPropertyInfo = ReflectionHelpers.GetPropertyInfo(viewModelTriggerPropertySelector);

            var property = triggerPropertyInfo.Name;

            PropertyChangedEventHandler handler = (o, e) =>
            {
                if (e.PropertyName == property)
                    action(control, viewModel);
            };

            action(control, viewModel);

            var result = new ActionBinding(viewModel, control, handler);
            Register(result);
            return result;
        }

        /// <summary>
        /// Unlike the trigger overload, the action receives the property's current value, read
        /// through reflection and cast to the selector's type. It is called once immediately and
        /// again each time that property is reported as changed.
        /// </summary>
        public ActionBinding AddActionPropertyBinding<TControl, TViewModel, TViewModelProperty>(TControl control, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Action<TControl, TViewModelProperty> action)
            where TViewModel : INotifyPropertyChanged
        {
            var viewModelPropertyDescriptor = ReflectionHelpers.GetPropertyInfo(viewModelPropertySelector);
            var property = viewModelPropertyDescriptor.Name;
            PropertyChangedEventHandler handler = (o, e) =>
            {
                if (e.PropertyName == property)
                    action(control, (TViewModelProperty)viewModelPropertyDescriptor.GetValue(viewModel));
            };

            action(control, (TViewModelProperty)viewModelPropertyDescriptor.GetValue(viewModel));

            var result = new ActionBinding(viewModel, control, handler);
            Register(result);
            return result;
        }

        /// <summary>
        /// The default action passes whether a command is present, together with bindingOption, to
        /// CommandBinding.UpdateControl, while each non-null command also gets its own command
        /// binding using commandBindingOption.
        /// </summary>
        public ActionBinding AddCommandBinding<TControl, TViewModel, TViewModelProperty>(TControl control, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> commandPropertySelector, BindingOptions bindingOption = BindingOptions.Visible, BindingOptions commandBindingOption = BindingOptions.Enabled)
            where TControl : Control
            where TViewModel : INotifyPropertyChanged
            where TViewModelProperty : ICommand
        {
            return AddCommandBinding(control, viewModel, commandPropertySelector, x => CommandBinding.UpdateControl(control, x != null, bindingOption), commandBindingOption);
        }

        /// <summary>
        /// current is captured by the closure and holds the command binding for the command the
        /// property held most recently. On each change the old binding is unregistered and disposed
        /// before the action runs and a new one is made. For example, going from a command to null
        /// disposes the old binding, calls the action with null and creates none, so at most one
        /// such command binding exists per call.
        /// </summary>
        public ActionBinding AddCommandBinding<TControl, TViewModel, TViewModelProperty>(TControl control, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> commandPropertySelector, Action<TViewModelProperty> action, BindingOptions commandBindingOption = BindingOptions.Enabled)
            where TControl : Control
            where TViewModel : INotifyPropertyChanged
            where TViewModelProperty : ICommand
        {
            BindingBase current = null;
            return AddActionPropertyBinding(control, viewModel, commandPropertySelector,
                (ctrl, cmd) =>
                {
                    if (current != null)
                    {
                        Unregister(current);
                        current = null;
                    }

                    if (action != null)
                        action(cmd);

                    if (cmd != null)
                        current = AddCommandBinding(control, cmd, commandBindingOption);
                });
        }

        /// <summary>
        /// The control property comes from the selector while the view-model member is passed as a
        /// string. The binding is added to control.DataBindings before Register so it is attached
        /// to the control when tracking starts.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, object viewModel, string propertyName, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, string formatString, IFormatProvider formatInfo)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, propertyName)
                              {
                                  FormattingEnabled = formattingEnabled,
                                  DataSourceUpdateMode = dataSourceUpdateMode,
                                  NullValue = nullValue,
                                  FormatString = formatString,
                                  FormatInfo = formatInfo
                              };

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Attaches an already built binding and tracks it like the others.
        /// </summary>
        public void AddBinding(Control control, Binding binding)
        {
            control.DataBindings.Add(binding);
            Register(binding);
        }

        /// <summary>
        /// Forwards with formatting off, no null value, format string or format provider, and
        /// view-model updates on property change by default.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            where TControl : Control
        {
            return AddBinding(control, controlPropertySelector, viewModel, viewModelPropertySelector, false, dataSourceUpdateMode, null, null, null);
        }

        /// <summary>
        /// DataSourceUpdateMode.Never means control edits are never written back to the view model.
        /// The view-model selector is turned into a path string that becomes the data member.
        /// </summary>
        public Binding AddOneWayBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, object viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Func<TViewModelProperty, TControlProperty> format = null)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = false,
                                  DataSourceUpdateMode = DataSourceUpdateMode.Never,
                                  NullValue = null,
                                  FormatString = null,
                                  FormatInfo = null
                              };

            // The format runs only when WinForms asks for the control property's type, so
            // conversions to other types keep their default handling.
            if (format != null)
                binding.Format += (o, e) =>
                {
                    //Only use the format when its the right target type.
                    if (e.DesiredType == typeof(TControlProperty))
                        e.Value = format((TViewModelProperty)e.Value);
                };

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Two-way form where format and parse are both optional; each runs only when the desired
        /// type matches its own target type.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, object viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Func<TViewModelProperty, TControlProperty> format = null, Func<TControlProperty, TViewModelProperty> parse = null, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = false,
                                  DataSourceUpdateMode = dataSourceUpdateMode,
                                  NullValue = null,
                                  FormatString = null,
                                  FormatInfo = null
                              };

            if (format != null)
                binding.Format += (o, e) =>
                {
                    //Only use the format when its the right target type.
                    if (e.DesiredType == typeof(TControlProperty))
                        e.Value = format((TViewModelProperty)e.Value);
                };

            if (parse != null)
                binding.Parse += (o, e) =>
                {
                    if (e.DesiredType == typeof(TViewModelProperty))
                        e.Value = parse((TControlProperty)e.Value);
                };

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Binds the control property to the Value member of the observable property, with updates
        /// written back on property change.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, IObservableProperty observableProperty)
            where TControl : Control
        {
            return AddBinding(control, controlPropertySelector, observableProperty, "Value", false, DataSourceUpdateMode.OnPropertyChanged, null, null, null);
        }

        /// <summary>
        /// One-way form that can turn on WinForms formatting but supplies no converter.
        /// </summary>
        public Binding AddOneWayBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, bool formattingEnabled = false)
            where TControl : Control
        {
            return AddBinding(control, controlPropertySelector, viewModel, viewModelPropertySelector, formattingEnabled, DataSourceUpdateMode.Never, null, null, null);
        }

        /// <summary>
        /// Builds the binding from the two selectors and the given formatting settings, then
        /// attaches and registers it.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, string formatString, IFormatProvider formatInfo)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = formattingEnabled,
                                  DataSourceUpdateMode = dataSourceUpdateMode,
                                  NullValue = nullValue,
                                  FormatString = formatString,
                                  FormatInfo = formatInfo
                              };

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Same as the overload above, for a view model passed as a plain object.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, object viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, string formatString, IFormatProvider formatInfo)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = formattingEnabled,
                                  DataSourceUpdateMode = dataSourceUpdateMode,
                                  NullValue = nullValue,
                                  FormatString = formatString,
                                  FormatInfo = formatInfo
                              };

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// TBindingProperty lets the format result differ from the control property's declared
        /// type; the format runs only when WinForms asks for that type.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty, TBindingProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Func<TViewModelProperty, TBindingProperty> format)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = false,
                                  DataSourceUpdateMode = DataSourceUpdateMode.Never,
                                  NullValue = null,
                                  FormatString = null,
                                  FormatInfo = null
                              };

            // With only the view-model-to-control function there is no way back, so the control
            // never writes to the view model.
            binding.Format += (o, e) =>
            {
                //Only use the format when its the right target type.
                if (e.DesiredType == typeof(TBindingProperty))
                    e.Value = format((TViewModelProperty)e.Value);
            };

            binding.Parse += (o, e) =>
            {
                //Only use the format when its the right target type.
                if (e.DesiredType == typeof(TBindingProperty))
                    e.Value = format((TViewModelProperty)e.Value);
            };

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Formatting is on and the format delegate is applied to every value regardless of the
        /// desired type, with no write-back to the view model.
        /// </summary>
        public Binding AddOneWayBinding<TControl, TControlProperty, TViewModel, TViewModelProperty, TBindingProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Func<TViewModelProperty, TBindingProperty> format)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = true,
                                  DataSourceUpdateMode = DataSourceUpdateMode.Never,
                                  NullValue = null,
                                  FormatString = null,
                                  FormatInfo = null
                              };

            binding.Format += (o, e) => e.Value = format((TViewModelProperty)e.Value);

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Format and parse are applied to every value without a type check, and edits are written
        /// back on property change. For example, with an int property and a text box, format may
        /// turn 5 into "5" and parse turn "5" back into 5.
        /// </summary>
        public Binding AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty, TBindingProperty>(TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Func<TViewModelProperty, TBindingProperty> format, Func<TBindingProperty, TViewModelProperty> parse)
            where TControl : Control
        {
            var controlPropertyInfo = ReflectionHelpers.GetPropertyInfo(controlPropertySelector);

            var viewModelPropertyPath = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            var binding = new Binding(controlPropertyInfo.Name, viewModel, viewModelPropertyPath)
                              {
                                  FormattingEnabled = true,
                                  DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
                                  NullValue = null,
                                  FormatString = null,
                                  FormatInfo = null
                              };

            binding.Format += (o, e) => e.Value = format((TViewModelProperty)e.Value);

            binding.Parse += (o, e) => e.Value = parse((TBindingProperty)e.Value);

            control.DataBindings.Add(binding);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Wraps the command in a CommandBinding for the control and tracks it so Clear disposes
        /// it.
        /// </summary>
        public CommandBinding AddCommandBinding(Control control, ICommand command, BindingOptions bindingOption = BindingOptions.Enabled, object commandParameter = null)
        {
            var binding = new CommandBinding(control, command, bindingOption, commandParameter);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// The command parameter is supplied by the observable property.
        /// </summary>
        public ParamterizedCommandBinding AddParameterizedCommandBinding(Control control, ICommand command, BindingOptions bindingOption, IObservableProperty observableProperty)
        {
            var binding = new ParamterizedCommandBinding(control, command, bindingOption, observableProperty);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// The command parameter is the given fixed object.
        /// </summary>
        public ParamterizedCommandBinding AddParameterizedCommandBinding(Control control, ICommand command, BindingOptions bindingOption, object parameter)
        {
            var binding = new ParamterizedCommandBinding(control, command, bindingOption, parameter);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Links properties of two arbitrary objects, neither of which has to be a control. Both
        /// selectors are turned into path strings, and each side has its own update mode.
        /// </summary>
        public NotifyPropertyChangedBinding AddNotifyPropertyChangedBinding<TTarget, TTargetProperty, TSource, TSourceProperty>(TTarget target, Expression<Func<TTarget, TTargetProperty>> targetPropertySelector, TSource source, Expression<Func<TSource, TSourceProperty>> sourcePropertySelector, ControlUpdateMode sourceUpdateMode = ControlUpdateMode.OnPropertyChanged, ControlUpdateMode targetUpdateMode = ControlUpdateMode.OnPropertyChanged)
        {
            var targetProperty = ReflectionHelpers.GetPropertyPath(targetPropertySelector);
            var sourceProperty = ReflectionHelpers.GetPropertyPath(sourcePropertySelector);
            var binding = new NotifyPropertyChangedBinding(target, targetProperty, source, sourceProperty, sourceUpdateMode, targetUpdateMode);
            Register(binding);
            return binding;
        }


        /// <summary>
        /// Called by Dispose after all bindings have been cleared and before IsDisposed is set, so
        /// subclasses can release their own hooks.
        /// </summary>
        protected virtual void OnDisposing()
        {
        }
    }
}
