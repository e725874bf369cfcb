/*
 * Base view model that validates itself through a list of rules and a tree of named submodels.
 * Validate calls OnValidate, which runs this model's rules, validates every submodel and merges
 * their errors. It then replaces {FieldName} placeholders and stores the result in
 * LastValidationResult and IsValid. AssignSubmodel and SetSubmodel keep the Submodels dictionary
 * and the StateChanged subscriptions in step. Command notifications, property notifications and
 * state changes are passed down to submodels, and a submodel's state change triggers this model's
 * UpdateState. DevExpress editors read per-property error text through GetPropertyError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Garvanex.Infrastructure.Bindings
{
  public abstract class ValidatableViewModel : CommandViewModel, IDXDataErrorInfo, IErrorSource
  {
    private readonly Validator _validator = new Validator();
    /// <summary>
    /// Created on first access through FieldNames; GetFieldName reads the field directly, so
    /// lookups do not create the dictionary.
    /// </summary>
    private IDictionary<string, string> _fieldNames;
    /// <summary>
    /// Set by the parent's RegisterSubModel and cleared by UnregisterSubModel.
    /// </summary>
    private ValidatableViewModel _parent;
    private EventHandler _validated;
    private EventHandler _validationError;

    protected ValidatableViewModel()
    {
    }

    public IDictionary<string, string> FieldNames
    {
      get { return _fieldNames ?? (_fieldNames = new Dictionary<string, string>()); }
      set { _fieldNames = value; }
    }

    public bool IsValid { get; protected set; }

    public virtual void GetError(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
    {
    }

    public virtual void GetPropertyError(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
    {
      // In cached mode, validation runs at most once until something else calls Validate. The
      // cached result also holds submodel errors, so it is filtered to errors raised by this model
      // for this property, and the first message is shown.
      if (Validation.HasFlag(ValidationType.Cached))
      {
        if (LastValidationResult == null)
          Validate();

        // OnValidate may be overridden to return null, which leaves no errors to report.
        if (LastValidationResult == null) return;

        var validationErrorsForProperty = LastValidationResult.ValidationErrors.Where(x => x.Source == this && x.PropertyName == propertyName).ToList();
        ValidationResult result = new ValidationResult(validationErrorsForProperty.Count == 0, validationErrorsForProperty);
        if (!result.IsValid)
        {
          info.ErrorText = result.ValidationErrors[0].Message;
        }
      }
      else
      {
        // In uncached mode, only this property's rules run, on every call, and the result is not
        // stored in LastValidationResult.
        var propertyValidationResult = _validator.Validate(this, propertyName);
        
        UpdateValidationMessages(propertyValidationResult);

        if (!propertyValidationResult.IsValid)
          info.ErrorText = propertyValidationResult.ValidationErrors[0].Message;
      }
    }

    public virtual IEnumerable<DataObjectSource> GetDataObjectSources()
    {
      // The result is depth first: this model, then for each submodel a source pairing this model
      // with its key, followed by all of that submodel's own sources.
      yield return new DataObjectSource(this);
      foreach (var record in Submodels)
      {
        yield return new DataObjectSource(this, record.Key);
        foreach (var vm in record.Value.GetDataObjectSources())
          yield return vm;
      }
    }

    public event EventHandler Validated
    {
      add { _validated += value; }
      remove { _validated -= value; }
    }

    public event EventHandler ValidationError
    {
      add { _validationError += value; }
      remove { _validationError -= value; }
    }

    public ValidationResult LastValidationResult { get; private set; }

    [Localizable(false)]
    public void AddValidationRule<TObject>(
      Func<TObject> objectAccessor,
      Func<TObject, bool> validationFunction,
      Func<TObject, string> messageFunction
      )
    {
      // An empty PropertyName marks an object-level rule. Both delegates ignore their argument and
      // call objectAccessor at validation time, so they see the current value rather than the
      // value at registration.
      var validationRule = new ValidationRule
      {
        Source = this,
        PropertyName = "",
        ValidationFunction = o => validationFunction(objectAccessor()),
        MessageFunction = o => messageFunction(objectAccessor())
      };

      _validator.AddRule(validationRule);
    }

    [Localizable(false)]
    public void AddValidationRule<TObject, TProperty>(
      Expression<Func<TProperty>> selectorExpression,
      Func<TObject> objectAccessor,
      Func<TObject, bool> validationFunction,
      Func<TObject, string> messageFunction
      )
    {
      var validationRule = new ValidationRule
      {
        Source = this,
        PropertyName = ReflectionHelpers.GetPropertyName(selectorExpression),
        ValidationFunction = o => validationFunction(objectAccessor()),
        MessageFunction = o => messageFunction(objectAccessor())
      };

      _validator.AddRule(validationRule);
    }

    [Localizable(false)]
    public void AddValidationRule<TObject, TProperty>(
      Expression<Func<TObject, TProperty>> selectorExpression,
      Func<TObject> objectAccessor,
      Func<TObject, bool> validationFunction,
      Func<TObject, string> messageFunction
      )
    {
      var validationRule = new ValidationRule
      {
        Source = this,
        PropertyName = ReflectionHelpers.GetPropertyPath(selectorExpression),
        ValidationFunction = o => validationFunction(objectAccessor()),
        MessageFunction = o => messageFunction(objectAccessor())
      };

      _validator.AddRule(validationRule);
    }

    public string GetFieldName(string propertyName)
    {
      string fieldName;
      // With no mapping, the property name itself is used as the field name.
      return _fieldNames != null && _fieldNames.TryGetValue(propertyName, out fieldName) ? fieldName : propertyName;
    }

    public virtual void RaiseValidationError()
    {
      // IsValid starts false, so calling this before any Validate raises the event with a null
      // result.
      if (IsValid) return;

      OnValidationError(new ValidatingEventArgs(this, LastValidationResult));
    }

    public virtual bool Validate()
    {
      var validationResult = OnValidate();
      // Only this model's errors are rewritten here; each submodel has already rewritten its own
      // errors inside its Validate call from OnValidate.
      UpdateValidationMessages(validationResult);

      LastValidationResult = validationResult;
      // A null result counts as invalid. IsValid is set before Validated is raised, so handlers
      // see this outcome, and read again after it, since handlers may add errors.
      IsValid = LastValidationResult != null && LastValidationResult.IsValid;
      OnValidated();
      IsValid = LastValidationResult != null && LastValidationResult.IsValid;

      return IsValid;
    }

    protected override void NotifyCommands()
    {
      // Submodels are notified after this model, recursively down the tree.
      base.NotifyCommands();

      foreach (var model in Submodels)
        model.Value.NotifyCommands();
    }

    protected override void NotifyProperties(bool force = false)
    {
      base.NotifyProperties(force);

      foreach (var model in Submodels)
        model.Value.NotifyProperties(force);
    }

    protected override void OnStateChanged()
    {
      // Handlers are detached while submodels process the change, so any StateChanged they raise
      // cannot loop back into this model's UpdateState through model_StateChanged. The handlers
      // are reattached afterwards.
      foreach (var model in Submodels)
        model.Value.StateChanged -= model_StateChanged;

      foreach (var model in Submodels)
        model.Value.OnStateChanged();

      foreach (var model in Submodels)
        model.Value.StateChanged += model_StateChanged;

      base.OnStateChanged();

      // Validation runs after the base state change has been handled.
      if (ValidateOnStateChange)
        Validate();
    }

    protected override void OnUpdating()
    {
      // With ValidateOnUpdate set, the model is validated before the base update runs.
      if (Validation.HasFlag(ValidationType.ValidateOnUpdate))
        Validate();

      base.OnUpdating();
    }

    protected virtual ValidationResult OnValidate()
    {
      var result = Validator.Validate(this);

      foreach (var model in Submodels)
      {
        // Each submodel stores its own result, and its errors keep their Source. As a result, this
        // model's result holds the whole subtree, and GetPropertyError's Source filter can
        // separate them.
        model.Value.Validate();
        foreach (var error in model.Value.LastValidationResult.ValidationErrors)
          result.AddError(error);
      }

      return result;
    }

    /// <summary>
    /// Gives code in the same assembly access to the protected static AssignSubmodel.
    /// </summary>
    internal static void AssignSubmodelOf<TObject, TProperty>(TObject model, Expression<Func<TObject, TProperty>> selectorExpression, TProperty submodel)
      where TObject : ValidatableViewModel
      where TProperty : ValidatableViewModel
    {
      AssignSubmodel(model, selectorExpression, submodel);
    }

    protected static void AssignSubmodel<TObject, TProperty>(TObject model, Expression<Func<TObject, TProperty>> selectorExpression, TProperty submodel)
      where TObject : ValidatableViewModel
      where TProperty : ValidatableViewModel
    {
      // The property is read back after it is set, so the model that gets registered is whatever
      // the property actually holds. The old registration is removed first, because Submodels.Add
      // throws on a duplicate name.
      var wrapper = PropertyWrapperFactory.CreatePropertyWrapper(selectorExpression, true);
      var value = wrapper.Get(model);
      if (Equals(value, submodel))
        return;
      if (value != null)
        model.UnregisterSubModel(wrapper.Name);

      wrapper.Set(model, submodel);
      value = wrapper.Get(model);
      if (value != null)
        model.RegisterSubModel(wrapper.Name, value);
    }

    /// <summary>
    /// AssignSubmodel for a property of this view model, named by x => Property.
    /// </summary>
    protected void AssignSubmodel<TProperty>(Expression<Func<object, TProperty>> selectorExpression, TProperty submodel)
      where TProperty : ValidatableViewModel
    {
      // Same steps as the static overload, applied to this model's own property.
      var wrapper = new PropertyWrapper<object, TProperty>(ReflectionHelpers.GetPropertyInfo(selectorExpression), true);
      var value = wrapper.Get(this);
      if (Equals(value, submodel))
        return;
      if (value != null)
        UnregisterSubModel(wrapper.Name);

      wrapper.Set(this, submodel);
      value = wrapper.Get(this);
      if (value != null)
        RegisterSubModel(wrapper.Name, value);
    }

    protected virtual void OnValidated()
    {
      if (_validated != null)
        _validated(this, EventArgs.Empty);
    }

    protected virtual void OnValidationError(ValidatingEventArgs e)
    {
      if (_validationError != null)
        _validationError(this, e);
    }

    /// <summary>
    /// Keyed by property name; Dictionary.Add throws if a name is registered twice without being
    /// unregistered.
    /// </summary>
    protected readonly IDictionary<string, ValidatableViewModel> Submodels = new Dictionary<string, ValidatableViewModel>();

    protected void RegisterSubModel(Expression<Func<object>> selectorExpression)
    {
      //assuming expression is "() => SomeName"
      var memberExpression = selectorExpression.Body as MemberExpression;
      if (memberExpression == null)
        throw new ArgumentException("The body must be a member expression");
      string name = memberExpression.Member.Name;
      // The expression is invoked to get the current value; a value that is not a
      // ValidatableViewModel becomes null and is skipped.
      var getResult = selectorExpression.Compile()();
      var result = getResult as ValidatableViewModel;
      RegisterSubModel(name, result);
    }

    protected void RegisterSubModel(string name, ValidatableViewModel model)
    {
      // A null submodel is not registered, which is why the name is absent and UnregisterSubModel
      // does nothing for it.
      if (model == null)
        return;

      Submodels.Add(name, model);
      model._parent = this;
      model.StateChanged += model_StateChanged;
    }

    protected void RegisterSubModel(ValidatableViewModel model, Expression<Func<object>> selectorExpression)
    {
      var memberExpression = selectorExpression.Body as MemberExpression;
      if (memberExpression == null)
        throw new ArgumentException("The body must be a member expression");
      string name = memberExpression.Member.Name;
      // The expression supplies only the name; the model is the one passed in.
      RegisterSubModel(name, model);
    }

    protected virtual bool SetSubmodel<T>(ref T field, T value, bool updateState = true, [CallerMemberName] string property = null)
    {
      // Returns false with no side effects when the value is unchanged. Otherwise the caller's
      // member name, supplied through CallerMemberName, is used as the registration key.
      if (Equals(value, field)) return false;

      UnregisterSubModel(property);

      field = value;

      // A value that is not a ValidatableViewModel is stored but not registered.
      RegisterSubModel(property, value as ValidatableViewModel);

      OnPropertyChanged(property);
      if (updateState)
        UpdateState();

      return true;
    }

    protected void UnregisterSubModel(Expression<Func<object>> selectorExpression)
    {
      var memberExpression = selectorExpression.Body as MemberExpression;
      if (memberExpression == null)
        throw new ArgumentException("The body must be a member expression");
      string name = memberExpression.Member.Name;
      UnregisterSubModel(name);
    }

    protected void UnregisterSubModel(string name)
    {
      ValidatableViewModel result;
      // An unknown name is ignored.
      if (!Submodels.TryGetValue(name, out result))
        return;

      result.StateChanged -= model_StateChanged;
      result._parent = null;
      Submodels.Remove(name);
    }

    protected void UpdateValidationMessages(ValidationResult result)
    {
      // Once replaced, the placeholder is gone, so repeated calls do not change the message.
      // Example: with FieldNames["Value"] = "Amount", "{FieldName} is required" becomes "Amount is
      // required".
      foreach (var error in result.ValidationErrors.Where(x => x.Source == this))
        error.Message = error.Message.Replace("{FieldName}", GetFieldName(error.PropertyName));
    }

    protected bool ValidateProperty<TObject, TProperty>(Expression<Func<TObject, TProperty>> selectorExpression)
    {
      var propertyName = ReflectionHelpers.GetPropertyName(selectorExpression);

      // Runs only this model's rules for that property; LastValidationResult, IsValid and the
      // messages are left untouched.
      return Validator.Validate(this, propertyName).IsValid;
    }

    protected bool ValidateOnStateChange { get; set; }

    protected Validator Validator
    {
      get { return _validator; }
    }

    private void model_StateChanged(object sender, EventArgs e)
    {
      // A state change in any registered submodel updates this model's state, so changes bubble up
      // the tree.
      UpdateState();
    }

    /// <summary>
    /// Cached makes GetPropertyError use LastValidationResult, and ValidateOnUpdate makes
    /// OnUpdating call Validate. The default, None, revalidates each property on every error
    /// request.
    /// </summary>
    [Flags]
    public enum ValidationType
    {
      None = 0,
      Cached = 1,
      ValidateOnUpdate = 2,
    }

    public ValidationType Validation { get; set; }
  }
}
