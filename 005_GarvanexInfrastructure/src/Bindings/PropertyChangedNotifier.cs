using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>Base of the objects that raise PropertyChanged when a property is set to another value.</summary>
    public class PropertyChangedNotifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Assigns the value; true when it differed from the field.</summary>
        public static bool SetField<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            return true;
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!SetField(ref field, value))
                return false;

            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool SetProperty<T>(Func<T> getter, Action<T> setter, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(getter(), value))
                return false;

            setter(value);
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>As above, with the changed property named by a selector.</summary>
        protected bool SetProperty<T>(Func<T> getter, Action<T> setter, T value, Expression<Func<T>> propertySelector)
        {
            return SetProperty(getter, setter, value, ReflectionHelpers.GetPropertyName(propertySelector));
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertySelector)
        {
            OnPropertyChanged(ReflectionHelpers.GetPropertyName(propertySelector));
        }

        /// <summary>Raises PropertyChanged with the given name; an empty name means every property.</summary>
        public void RaisePropertyChanged(string propertyName = "")
        {
            OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Base of the view models: besides PropertyChangedNotifier it re-announces the properties marked with
    /// [NotifyPropertyChanged] when their values change (NotifyProperties).
    /// </summary>
    public abstract class ViewModel : PropertyChangedNotifier
    {
        private readonly Dictionary<string, object> _notifiedValues = new Dictionary<string, object>();

        /// <summary>
        /// Raises PropertyChanged for each [NotifyPropertyChanged] property whose value changed since the last
        /// call, and for those marked AlwaysNotify; with autoOnly, only for the AlwaysNotify ones.
        /// </summary>
        protected virtual void NotifyProperties(bool autoOnly = false)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                var attribute = (NotifyPropertyChangedAttribute)property.Attributes[typeof(NotifyPropertyChangedAttribute)];
                if (attribute == null || (autoOnly && !attribute.AlwaysNotify))
                    continue;

                var value = property.GetValue(this);
                object previous;
                var known = _notifiedValues.TryGetValue(property.Name, out previous);
                _notifiedValues[property.Name] = value;

                if (attribute.AlwaysNotify || !known || !Equals(previous, value))
                    OnPropertyChanged(property.Name);
            }
        }
    }
}
