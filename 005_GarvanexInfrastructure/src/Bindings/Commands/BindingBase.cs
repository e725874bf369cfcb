using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    /// <summary>Base of the bindings that tie a target (a control or component) to a view model; disposing detaches it.</summary>
    public abstract class BindingBase : IDisposable
    {
        private bool _disposed;

        protected BindingBase(object target)
        {
            Target = target;
        }

        public object Target { get; private set; }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            OnDisposing();
        }

        protected abstract void OnDisposing();
    }

    /// <summary>Runs a handler on the view model's PropertyChanged until disposed.</summary>
    public class ActionBinding : BindingBase
    {
        private readonly System.ComponentModel.INotifyPropertyChanged _source;
        private readonly System.ComponentModel.PropertyChangedEventHandler _handler;

        public ActionBinding(System.ComponentModel.INotifyPropertyChanged source, object target, System.ComponentModel.PropertyChangedEventHandler handler)
            : base(target)
        {
            _source = source;
            _handler = handler;
            _source.PropertyChanged += _handler;
        }

        protected override void OnDisposing()
        {
            _source.PropertyChanged -= _handler;
        }
    }
}
