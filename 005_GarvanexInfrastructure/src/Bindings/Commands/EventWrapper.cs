using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    /// <summary>
    /// A wrapper for a dynamic event-to-method binding.
    /// </summary>
    public class EventWrapper : IDisposable
    {
        private readonly object _source;
        private Delegate _handler;
        private readonly string _triggerEvent;

        private bool _isDisposed;

        /// <summary>
        /// Subscribes at construction. GetEvent returns null for an unknown event name, so
        /// Subscribe then throws.
        /// </summary>
        public EventWrapper(object source, string triggerEvent)
        {
            _source = source;
            _triggerEvent = triggerEvent;

            Subscribe();
        }

        /// <summary>
        /// Dynamically subscribes to the source control's target event.
        /// </summary>
        private void Subscribe()
        {
            var thisType = GetType();
            var sourceType = _source.GetType();
            var eventInfo = sourceType.GetEvent(_triggerEvent);
            // The handler must match this exact delegate type, so a method is built at run time; a
            // plain EventHandler would not fit custom event signatures.
            var eventInfoHandlerType = eventInfo.EventHandlerType;


            // Get the parameter types of the target event
            var paramTypes = new[] { GetType() }
                .Concat(ReflectionHelpers.GetDelegateParameterTypes(eventInfoHandlerType))
                .ToArray();

            // Construct a DynamicMethod that has a parameter list which matches the 
            // event that we are subscribing to.  Associate it with *this* object.
            var dynamicMethod = new DynamicMethod("", null, paramTypes, thisType);

            // Emit MSIL instructions to call the action.
            var il = dynamicMethod.GetILGenerator();
            // Execute is private and takes no arguments; the emitted body ignores every event
            // argument.
            var actionMethod = thisType.GetMethod(nameof(Execute), BindingFlags.NonPublic | BindingFlags.Instance);
            // Argument 0 is the EventWrapper bound as the first parameter by CreateDelegate.
            il.Emit(OpCodes.Ldarg_0);
            il.EmitCall(OpCodes.Call, actionMethod, null);
            il.Emit(OpCodes.Ret);

            // Create the delegate and subscribe to the event
            _handler = dynamicMethod.CreateDelegate(eventInfoHandlerType, this);
            // The source now references this wrapper, so it stays alive until Dispose.
            eventInfo.AddEventHandler(_source, _handler);
        }

        private void Unsubscribe()
        {
            // GetType runs before the null check on _source.
            Type sourceType = _source.GetType();
            EventInfo ei = sourceType.GetEvent(_triggerEvent);
            if (_source != null && _handler != null)
                ei.RemoveEventHandler(_source, _handler);
        }

        /// <summary>
        /// Raises the wrapped event.
        /// </summary>
        [UsedImplicitly]
        void Execute()
        {
           OnEvent();
        }

        public event EventHandler Event;

        protected virtual void OnEvent()
        {
            EventHandler handler = Event;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (_isDisposed)
                return;

            Unsubscribe();

            _isDisposed = true;
        }
    }
}
