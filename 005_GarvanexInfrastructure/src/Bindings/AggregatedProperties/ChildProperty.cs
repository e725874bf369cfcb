using System;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings.AggregatedProperties
{
    /// <summary>
    /// A value of an owner view model that mirrors one property of an item: the item's property
    /// is reached through a wrapper, and each change of the value updates the owner's state so
    /// that its bindings and commands see the owner property (named by ownerProperty) change.
    /// Without trackChanges the value never counts as changed.
    /// </summary>
    public class ChildProperty<TOwner, T> : SimpleProperty<T>
        where TOwner : CommandViewModel
    {
        private readonly IPropertyWrapper _itemProperty;
        private readonly TOwner _owner;
        private readonly bool _trackChanges;

        public ChildProperty(IPropertyWrapper itemProperty, TOwner owner, Expression<Func<TOwner, T>> ownerProperty, bool trackChanges = true)
        {
            _itemProperty = itemProperty;
            _owner = owner;
            _trackChanges = trackChanges;
            Name = ReflectionHelpers.GetPropertyName(ownerProperty);
        }

        /// <summary>
        /// The name of the owner's property that shows this value.
        /// </summary>
        public string Name { get; private set; }

        public override bool IsChanged
        {
            get { return _trackChanges && base.IsChanged; }
        }

        protected override T GetValue(object item)
        {
            return (T)_itemProperty.Get(item);
        }

        protected override void SetValue(object item, T value)
        {
            _itemProperty.Set(item, value);
        }

        protected override void OnValueChanged()
        {
            _owner.UpdateState();
        }
    }
}
