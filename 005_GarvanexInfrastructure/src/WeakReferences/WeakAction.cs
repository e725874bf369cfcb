/*
 * Base type for weak callbacks, and the parameterless form of them. Static methods are wrapped in
 * a class that keeps the delegate strongly, since there is no target to lose; instance methods are
 * wrapped in a class that keeps only weak references and invokes Method on the target through
 * reflection. Callers can check IsAlive or simply call Execute, which does nothing after the
 * target is collected or Release is called.
 */
using System;
using System.Reflection;

namespace Garvanex.Infrastructure.WeakReferences
{
    public abstract class WeakAction
    {
        protected WeakAction(MethodInfo method)
        {
            Method = method;
        }

        /// <summary>
        /// Public and writable; the non-static variants clear it in Release, which also stops
        /// Execute.
        /// </summary>
        public MethodInfo Method;

        public abstract bool IsAlive { get; }

        /// <summary>
        /// The instance the callback runs on, or null for a static callback or a collected target.
        /// </summary>
        public virtual object Target
        {
            get { return null; }
        }

        private class StaticWeakAction : WeakAction
        {
            private Action _staticAction;

            public StaticWeakAction(Action action) : base(action.Method)
            {
                if (!Method.IsStatic)
                    throw new ArgumentException("static method expected", "action");
                _staticAction = action;
            }

            public override bool IsAlive
            {
                // Stays true until Release, because a static method has no target that could be
                // collected.
                get { return (_staticAction != null); }
            }

            public override void Execute()
            {
                if (_staticAction != null)
                    _staticAction();
            }

            public override void Release()
            {
                _staticAction = null;
            }
        }


        private class NonStaticWeakAction : WeakAction
        {
            private WeakReference _actionReference;
            private WeakReference _targetReference;

            public NonStaticWeakAction(object target, Action action) : base(action.Method)
            {
                // The delegate is held only weakly so it does not pin the target; Execute calls
                // Method directly rather than through this delegate.
                _actionReference = new WeakReference(action);
                _targetReference = new WeakReference(target);
            }

            public override bool IsAlive
            {
                get { return _targetReference != null && _targetReference.IsAlive; }
            }

            public override object Target
            {
                get { return _targetReference != null ? _targetReference.Target : null; }
            }

            public override void Execute()
            {
                if (IsAlive && Method != null && _actionReference != null && _targetReference != null)
                {
                    // Passing null as the argument array fits a method with no parameters.
                    Method.Invoke(_targetReference.Target, null);
                }
            }

            public override void Release()
            {
                _actionReference = null;
                _targetReference = null;
                Method = null;
            }
        }


        public static WeakAction Create(Action action)
        {
            return new StaticWeakAction(action);
        }

        public static WeakAction Create(object instance, Action action)
        {
            // A static action gets the strong wrapper, and instance is ignored.
            if (action.Method.IsStatic)
                return Create(action);
            else
                return new NonStaticWeakAction(instance, action);
        }

        public abstract void Execute();

        public abstract void Release();
    }
}
