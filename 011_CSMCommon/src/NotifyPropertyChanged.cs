/*
 * Base class for objects that raise PropertyChanged. Setters call SetProperty, which stores a new
 * value and raises the event only when the value differs by EqualityComparer<T>.Default. They can
 * instead call SetPropertyEx, which stores the value at once but raises the event only when the
 * returned notifier is disposed. Property names come from the caller's member name, a lambda
 * expression or a plain string, and every path ends in RaisePropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;

namespace CSM.Common
{
    public class NotifyPropertyChanged : INotifyPropertyChanged, IRaisePropertyChanged
    {
        public static readonly string PropertyChangedEventName = "PropertyChanged";

        /// <summary>
        /// Attaches through WeakEventManager, so the source holds no strong reference to the
        /// handler's target.
        /// </summary>
        public static void AddPropertyChangedWeakHandler<TEventSource>(TEventSource source, EventHandler<PropertyChangedEventArgs> handler) where TEventSource : INotifyPropertyChanged
        {
            WeakEventManager<TEventSource,PropertyChangedEventArgs>.AddHandler(source, PropertyChangedEventName, handler);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void RaisePropertyChanged<TValue>(Expression<System.Func<TValue>> propertyLambda)
        {
            var name = ReflectionHelpers.GetPropertyName(propertyLambda);
            RaisePropertyChanged(name);
        }

        /// <summary>
        /// When called inside a property setter, the compiler fills in that property's name.
        /// </summary>
        public void RaiseCurrentPropertyChanged([CallerMemberName] string propertyName = "")
        {
            RaisePropertyChanged(propertyName);
        }

        protected virtual void OnNotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Example: with _count at 5, SetProperty(ref _count, 5) returns false and raises no event.
        /// SetProperty(ref _count, 6) stores 6, raises the event for the calling property and
        /// returns true.
        /// </summary>
        protected bool SetProperty<T>(ref T property, T value, [CallerMemberName] string propertyName = "")
        {
            if(Compare(property, value))
            {
                return false;
            }

            property = value;

            RaisePropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// In a using block, the field changes at once and the event fires when the block ends,
        /// after any dependent state set inside it.
        /// </summary>
        protected PropertyChangedNotifier SetPropertyEx<T>(ref T property, T value, [CallerMemberName] string propertyName = "")
        {
            var changed = !Compare(property, value);

            if(changed)
            {
                property = value;
            }

            return new PropertyChangedNotifier(this, propertyName, changed);
        }

        private bool Compare<T>(T property, T value)
        {
            return EqualityComparer<T>.Default.Equals(property, value);
        }

        /// <summary>
        /// Carries the pending notification from SetPropertyEx. Dispose raises it once, and only
        /// when the value really changed.
        /// </summary>
        protected class PropertyChangedNotifier : IDisposable
        {
            private bool _disposed;
            private readonly NotifyPropertyChanged _sender;
            private readonly string _propertyName;

            public PropertyChangedNotifier(NotifyPropertyChanged sender, string propertyName, bool changed)
            {
                _sender = sender;
                _propertyName = propertyName;
                Changed = changed;
            }

            public bool Changed { get; private set; }

            public void Dispose()
            {
                if(!_disposed)
                {
                    if(Changed)
                    {
                        _sender.RaisePropertyChanged(_propertyName);
                    }
                    _disposed = true;
                }
            }
        }
    }
}
