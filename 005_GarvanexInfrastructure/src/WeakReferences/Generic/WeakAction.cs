/*
 * Wraps a callback taking one T so that holding the wrapper does not keep the callback's target
 * object alive. Create picks a static variant, which holds the delegate strongly, or a non-static
 * variant, which holds weak references and invokes the stored MethodInfo on the target through
 * reflection. Execute with no argument passes default(T), and Release drops the references so the
 * wrapper stops running.
 */
using System;
using System.Reflection;

namespace Garvanex.Infrastructure.WeakReferences.Generic
{
    public abstract class WeakAction<T> : WeakAction
    {
        protected WeakAction(MethodInfo method) : base(method)
        {
        }

        private class StaticWeakAction : WeakAction<T>
        {
            private Action<T> _staticAction;

            public StaticWeakAction(Action<T> action) : base(action.Method)
            {
                // Throws ArgumentException when the action is an instance method.
                if (!Method.IsStatic)
                    throw new ArgumentException("static method expected", "action");
                _staticAction = action;
            }

            public override bool IsAlive
            {
                get { return (_staticAction != null); }
            }

            public override void Execute()
            {
                Execute(default(T));
            }

            public override void Execute(T parameter)
            {
                if (_staticAction != null)
                    _staticAction(parameter);
            }

            public override void Release()
            {
                _staticAction = null;
            }
        }


        private class NonStaticWeakAction : WeakAction<T>
        {
            private WeakReference _actionReference;
            private WeakReference _targetReference;

            public NonStaticWeakAction(object target, Action<T> action) : base(action.Method)
            {
                _actionReference = new WeakReference(action);
                _targetReference = new WeakReference(target);
            }

            public override bool IsAlive
            {
                // Becomes false once the target is garbage collected or Release has run.
                get { return _targetReference != null && _targetReference.IsAlive; }
            }

            public override object Target
            {
                get { return _targetReference != null ? _targetReference.Target : null; }
            }

            public override void Execute()
            {
                Execute(default(T));
            }

            public override void Execute(T parameter)
            {
                // Does nothing once the target is gone or released; otherwise calls the method on
                // the target with the single argument, and any exception it throws arrives wrapped
                // in TargetInvocationException.
                if (IsAlive && Method != null && _actionReference != null && _targetReference != null)
                {
                    Method.Invoke(_targetReference.Target, new object[] { parameter });
                }
            }

            public override void Release()
            {
                _actionReference = null;
                _targetReference = null;
                Method = null;
            }
        }

        public static WeakAction<T> Create(Action<T> action)
        {
            return new StaticWeakAction(action);
        }

        public static WeakAction<T> Create(object instance, Action<T> action)
        {
            // A static action ignores instance; otherwise instance becomes the weakly held object
            // that the method is later invoked on.
            if (action.Method.IsStatic)
                return Create(action);
            else
                return new NonStaticWeakAction(instance, action);
        }
        public abstract void Execute(T parameter);
    }
}
