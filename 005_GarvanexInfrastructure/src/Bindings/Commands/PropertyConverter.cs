/*
 * Watches a source object's `PropertyChanged` event and keeps `ConvertedValue` equal to the
 * converted value of one selected property. It raises its own change notification for
 * `ConvertedValue` each time it recomputes. Any change event from the source triggers a re-read,
 * whatever property name the event carries. `ConvertedValue` stays at its default until the source
 * raises its first change, because the constructor does not compute it. `Dispose` detaches the
 * handler.
 */
using Garvanex.Infrastructure.Utililities;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public class PropertyConverter<TSource, TSourceProperty, TTargetProperty> :
        PropertyChangedNotifier,
        IDisposable
        where TSource : INotifyPropertyChanged
    {
        private readonly Func<TSourceProperty, TTargetProperty> _conversionDelegate;
        private readonly Func<TTargetProperty, TSourceProperty> _conversionBackDelegate;
        private readonly TSource _source;
        private readonly PropertyInfo _propertyInfo;
        private TTargetProperty _convertedValue;

        public PropertyConverter(TSource source, Expression<Func<TSource, TSourceProperty>> sourcePropertySelector, Func<TSourceProperty, TTargetProperty> conversionDelegate, Func<TTargetProperty, TSourceProperty> conversionBackDelegate = null)
        {
            this._source = source;
            // The selector is resolved to a `PropertyInfo` once, and each change reads the
            // property through its getter by reflection.
            this._propertyInfo = ReflectionHelpers.GetPropertyInfo(sourcePropertySelector);
            this._source.PropertyChanged += this._source_PropertyChanged;
            this._conversionDelegate = conversionDelegate;
            this._conversionBackDelegate = conversionBackDelegate;
        }

        private void _source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property's value must be castable to `TSourceProperty`, or this cast throws
            // inside the event handler.
            var value = (TSourceProperty)this._propertyInfo.GetMethod.Invoke(this._source, null);
            this._convertedValue = this._conversionDelegate(value);
            this.OnPropertyChanged(() => this.ConvertedValue);
        }

        public TTargetProperty ConvertedValue
        {
            get { return this._convertedValue; }
        }

        public void Dispose()
        {
            // `Dispose` is idempotent, so the handler is detached only once.
            if (this.IsDisposed)
            {
                return;
            }

            this.IsDisposed = true;
            this._source.PropertyChanged -= this._source_PropertyChanged;
        }

        public bool IsDisposed { get; private set; }
    }

    /// <summary>
    /// A static generic method lets the compiler infer the three type arguments from the arguments,
    /// which a constructor call cannot.
    /// </summary>
    public static class PropertyConverterHelpers
    {
        public static PropertyConverter<TSource, TSourceProperty, TTargetProperty> CreateConverter<TSource, TSourceProperty, TTargetProperty>(TSource source, Expression<Func<TSource, TSourceProperty>> sourcePropertySelector, Func<TSourceProperty, TTargetProperty> conversionDelegate, Func<TTargetProperty, TSourceProperty> conversionBackDelegate = null)
            where TSource : INotifyPropertyChanged
        {
            var converter = new PropertyConverter<TSource, TSourceProperty, TTargetProperty>(source, sourcePropertySelector, conversionDelegate, conversionBackDelegate);
            return converter;
        }
    }
}
