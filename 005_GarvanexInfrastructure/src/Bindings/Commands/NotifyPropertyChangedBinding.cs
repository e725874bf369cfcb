/*
 * Keeps one property of a target object and one property of a source object in step, in one or
 * both directions. The constructor resolves each property by name, through reflection, into getter
 * and setter delegates. It then subscribes to PropertyChanged on each side that must be watched.
 * For source-to-target flow it also copies the current source value into the target right away.
 * Each handler ignores notifications for other property names, and OnDisposing removes only the
 * subscriptions that were made.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public class NotifyPropertyChangedBinding : BindingBase
    {
        private readonly object _source;
        private readonly INotifyPropertyChanged _sourceNotifyPropertyChanged;
        private readonly string _sourcePropertyName;
        private readonly Action<object, object> _sourceSetter;
        private readonly Func<object, object> _sourceGetter;

        private readonly object _target;
        private readonly INotifyPropertyChanged _targetNotifyPropertyChanged;
        private readonly string _targetPropertyName;
        private readonly Action<object, object> _targetSetter;
        private readonly Func<object, object> _tagetGetter;

        /// <summary>
        /// SourceUpdateMode set to OnPropertyChanged writes target changes back to the source.
        /// TargetUpdateMode does the same for source changes reaching the target.
        /// </summary>
        public readonly ControlUpdateMode SourceUpdateMode;
        public readonly ControlUpdateMode TargetUpdateMode;

        public NotifyPropertyChangedBinding(
            object target, string targetProperty,
            object source, string sourceProperty,
            ControlUpdateMode sourceUpdateMode = ControlUpdateMode.OnPropertyChanged,
            ControlUpdateMode targetUpdateMode = ControlUpdateMode.OnPropertyChanged
            ) : base(target)
        {
            _target = target;
            _source = source;

            _sourcePropertyName = sourceProperty;
            _targetPropertyName = targetProperty;

            SourceUpdateMode = sourceUpdateMode;
            TargetUpdateMode = targetUpdateMode;

            // Only public properties are found. If a name does not resolve, that side's getter and
            // setter stay null and no direction that needs them is set up.
            var targetPropertyInfo = _target.GetType().GetProperty(_targetPropertyName);
            if (targetPropertyInfo != null)
            {
                if (targetPropertyInfo.CanWrite)
                {
                    var setMethod = targetPropertyInfo.GetSetMethod();
                    // Values pass through object and reflection, so a value of the wrong type
                    // fails when it is written, not when the binding is built.
                    _targetSetter = (o, p) => setMethod.Invoke(o, new[] {p});
                }

                if (targetPropertyInfo.CanRead)
                {
                    var getMethod = targetPropertyInfo.GetGetMethod();
                    _tagetGetter = o => getMethod.Invoke(o, null);
                }
            }

            var sourcePropertyInfo = _source.GetType().GetProperty(_sourcePropertyName);
            if (sourcePropertyInfo != null)
            {
                if (sourcePropertyInfo.CanWrite)
                {
                    var setMethod = sourcePropertyInfo.GetSetMethod();
                    _sourceSetter = (o, p) => setMethod.Invoke(o, new[] {p});
                }

                if (sourcePropertyInfo.CanRead)
                {
                    var getMethod = sourcePropertyInfo.GetGetMethod();
                    _sourceGetter = o => getMethod.Invoke(o, null);
                }
            }

            // Target-to-source flow needs a source setter and a target that raises
            // PropertyChanged. No initial copy is made in this direction.
            if (_sourceSetter != null && SourceUpdateMode == ControlUpdateMode.OnPropertyChanged)
            {
                _targetNotifyPropertyChanged = _target as INotifyPropertyChanged;
                if (_targetNotifyPropertyChanged != null)
                {
                    _targetNotifyPropertyChanged.PropertyChanged += target_PropertyChanged;
                }
            }

            // The subscription depends on the source raising PropertyChanged, but the initial copy
            // below runs in either case.
            if (_targetSetter != null && TargetUpdateMode == ControlUpdateMode.OnPropertyChanged)
            {
                _sourceNotifyPropertyChanged = _source as INotifyPropertyChanged;
                if (_sourceNotifyPropertyChanged != null)
                {
                    _sourceNotifyPropertyChanged.PropertyChanged += source_PropertyChanged;
                }

                // This requires a readable source property. The target starts with the source's
                // current value.
                _targetSetter(_target, _sourceGetter(_source));
            }
        }

        /// <summary>
        /// Each field is set only when its subscription happened, so only those subscriptions are
        /// removed.
        /// </summary>
        protected override void OnDisposing()
        {
            if (_targetNotifyPropertyChanged != null)
            {
                _targetNotifyPropertyChanged.PropertyChanged -= target_PropertyChanged;
            }

            if (_sourceNotifyPropertyChanged != null)
            {
                _sourceNotifyPropertyChanged.PropertyChanged -= source_PropertyChanged;
            }
        }

        /// <summary>
        /// Names are compared exactly, so an empty or null name does not cause a copy.
        /// </summary>
        private void source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != _sourcePropertyName)
                return;
            var sourceValue = _sourceGetter(_source);
            _targetSetter(_target, sourceValue);
        }

        /// <summary>
        /// Same as the handler above, for the target-to-source direction.
        /// </summary>
        private void target_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != _targetPropertyName)
                return;
            var targetValue = _tagetGetter(_target);
            _sourceSetter(_source, targetValue);
        }
    }
}
