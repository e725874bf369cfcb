/*
 * A bindable value holder that tracks a current value against a default and an initial baseline.
 * The Value setter refuses writes while the holder is not editable and passes each value through
 * ConvertValue, which may rewrite or reject it. HasValue compares the current value to the
 * default, and IsChanged compares it to the baseline. Reset, ResetChanges and RevertChanges move
 * the baseline and the current value together.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
  public class BaseProperty : ValidatableViewModel, IChangeable
  {
    protected readonly object Default;
    private object _value;
    /// <summary>
    /// The baseline for IsChanged; Reset replaces it.
    /// </summary>
    protected object InitialValue;

    public BaseProperty(object @default)
    {
      Default = @default;
      InitialValue = Default;
      _value = Default;
      IsEditable = true;
      IsApplicable = true;
    }
    
    public object Value
    {
      get { return _value; }
      set
      {
        if(!IsEditable)
          throw new InvalidOperationException("Object is readonly.");
          
        // When ConvertValue returns false, the assignment is dropped silently and the value stays
        // as it was.
        if (!ConvertValue(ref value))
          return;

        SetProperty2(ref _value, value);
      }
    }

    [NotifyPropertyChanged(false)]
    public bool HasValue
    {
      get { return !Equals(_value, Default); }
    }

    [NotifyPropertyChanged(false)]
    public bool IsEditable { get; set; }

    [NotifyPropertyChanged(false)]
    public bool IsApplicable { get; set; }
    
    [NotifyPropertyChanged(false)]
    public int MaxLength { get; set; }

    [NotifyPropertyChanged(false)]
    public string Hint { get; set; }

    [NotifyPropertyChanged(false)]
    public bool HasHint { get; set; }

    [NotifyPropertyChanged(false)]
    public string Description { get; set; }

    [NotifyPropertyChanged(false)]
    public bool IsReadnly
    {
      get { return !IsEditable; }
    }

    public void ResetChanges()
    {
      // Accepts the current value as the new baseline, so IsChanged becomes false.
      Reset(Value);
    }

    public void RevertChanges()
    {
      Reset(InitialValue);
    }

    [NotifyPropertyChanged(false)]
    public bool IsChanged
    {
      get { return !Equals(InitialValue, _value); }
    }

    public void Reset(object value)
    {
      // Writes the field directly, skipping the IsEditable check and conversion, then calls
      // UpdateState.
      InitialValue = value;
      _value = value;
      UpdateState();
    }
    
    protected virtual bool ConvertValue(ref object value)
    {
      // DBNull from data sources is mapped to Default; every other value is accepted unchanged.
      if (value != DBNull.Value)
        return true;

      value = Default;
      return true;
    }
    
    public void SetReadOnly(bool value)
    {
      IsEditable = !value;
    }
  }
}
