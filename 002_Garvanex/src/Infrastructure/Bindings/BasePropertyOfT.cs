/*
 * Narrows BaseProperty to values of type T, converting each assigned value through IConvertible.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
  public class BaseProperty<T>: BaseProperty where T : IConvertible
  {
    public BaseProperty(object @default = null) : base(@default)
    {
    }

    protected override bool ConvertValue(ref object value)
    {
      try
      {
        if (value == DBNull.Value)
        {
          value = Default;
          return true;
        }

        var convert = value as IConvertible;
        // Values such as null that are not IConvertible are rejected, so the assignment is
        // ignored.
        if (convert == null)
          return false;

        // A conversion that throws, for example a non-numeric string for an int, is caught below
        // and also ignored.
        value = convert.ToType(typeof (T), null);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public T GetValue(T defaultValue = default(T))
    {
      // When Value is the Default object itself, the caller's fallback is returned instead.
      return Value != Default ? (T)Value : defaultValue;
    }

    public T ValueT
    {
      get { return Value != Default ? (T)Value : default(T); }
      set { Value = value; }
    }
  }
}
