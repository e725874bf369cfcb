/*
 * A bindable list that exposes a chosen set of columns for its items. A column can read a property
 * of the item itself, or of an object reached from the item through a compiled selector.
 * Descriptors are kept in registration order and returned through ITypedList, so binding sees
 * these columns instead of the item type's own properties. When the list is built over a source
 * BindingList, it follows that list's resets, additions and deletions through its ListChanged
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class BindingProxyList<T> : UiBindingList<T>, ITypedList
    {
        /// <summary>
        /// Set only by the constructor that follows another list, and null otherwise.
        /// </summary>
        private readonly BindingList<T> _source;

        /// <summary>
        /// Duplicate names are allowed here. GetTypeOfPropertyNamedAs returns the first match.
        /// </summary>
        protected readonly IList<PropertyDescriptor> Bindings = new List<PropertyDescriptor>();

        public BindingProxyList()
        {
        }

        public BindingProxyList(IEnumerable<T> items)
        {
            // The items are loaded once, and later changes to the sequence are not followed.
            Reset(items);
        }

        public BindingProxyList(BindingList<T> source)
        {
            _source = source;
            Reset(_source);
            _source.ListChanged += _source_ListChanged;
        }

        ~BindingProxyList()
        {
            if (_source != null)
            {
                _source.ListChanged -= _source_ListChanged;
            }
        }

        /// <summary>
        /// Only Reset, ItemAdded and ItemDeleted are handled; item changes and moves are ignored.
        /// Indexes are taken as matching the source, so an item added at source index 2 is inserted
        /// at index 2 here.
        /// </summary>
        private void _source_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    Reset(_source);
                    break;
                case ListChangedType.ItemAdded:
                    base.Insert(e.NewIndex, _source[e.NewIndex]);
                    break;
                case ListChangedType.ItemDeleted:
                    RemoveAt(e.NewIndex);
                    break;
             }
        }

        /// <summary>
        /// Column that reads a property directly on each item. The descriptor comes from the
        /// property's declaring type, and with no getter the item itself is the component.
        /// </summary>
        public void AddPropertyDescriptor<TProperty>([Localizable(false)]string name, Expression<Func<T, TProperty>> propertySelector)
        {
            var propertyInfo = ReflectionHelpers.GetPropertyInfo(propertySelector);
            var typeDescriptor = TypeDescriptor.GetProperties(propertyInfo.DeclaringType)[propertyInfo.Name];
            var wrappedPropertyDescriptor = CreatePropertyDescriptor(name, typeDescriptor, null);
            Bindings.Add(wrappedPropertyDescriptor);
        }

        /// <summary>
        /// objectSelector is compiled once here, and every value access runs it. For example, name
        /// "CityName" with x =&gt; x.Address and a =&gt; a.City reads item.Address.City.
        /// </summary>
        public void AddPropertyDescriptor<TObject, TProperty>([Localizable(false)]string name, Expression<Func<T, TObject>> objectSelector, Expression<Func<TObject, TProperty>> propertySelector)
        {
            var propertyInfo = ReflectionHelpers.GetPropertyInfo(propertySelector);
            var typeDescriptor = TypeDescriptor.GetProperties(propertyInfo.DeclaringType)[propertyInfo.Name];
            var getter = objectSelector.CastToObject().Compile();
            var wrappedPropertyDescriptor = CreatePropertyDescriptor(name, typeDescriptor, getter);
            Bindings.Add(wrappedPropertyDescriptor);
        }

        /// <summary>
        /// The property is found by its string name on the static type TObject, so a property that
        /// exists only on a derived runtime type is not found.
        /// </summary>
        public void AddPropertyDescriptor<TObject>(string name, Expression<Func<T, TObject>> objectSelector, string propertyName)
        {
            var typeDescriptor = TypeDescriptor.GetProperties(typeof(TObject))[propertyName];
            var getter = objectSelector.CastToObject().Compile();
            var wrappedPropertyDescriptor = CreatePropertyDescriptor(name, typeDescriptor, getter);
            Bindings.Add(wrappedPropertyDescriptor);
        }

        public void AddPropertyDescriptors()
        {
            AddPropertyDescriptors(string.Empty);
        }

        /// <summary>
        /// Adds a column for every property of T. A prefix keeps names apart when several sets are
        /// added.
        /// </summary>
        public void AddPropertyDescriptors(string prefix)
        {
            var typeDescriptors = TypeDescriptor.GetProperties(typeof(T));

            AddPropertyDescriptorsInternal(prefix, typeDescriptors, null);
        }

        public void AddPropertyDescriptorsFromType<TObject>(string prefix, Expression<Func<T, TObject>> objectSelector)
        {
            var typeDescriptors = TypeDescriptor.GetProperties(typeof(TObject));
            var getter = objectSelector.CastToObject().Compile();

            AddPropertyDescriptorsInternal(prefix, typeDescriptors, getter);
        }

        /// <summary>
        /// Returns null when no column has that name.
        /// </summary>
        public Type GetTypeOfPropertyNamedAs(string name)
        {
            return (from item in Bindings where item.Name == name select item.PropertyType).FirstOrDefault();
        }

        protected virtual PropertyDescriptor CreatePropertyDescriptor(string name, PropertyDescriptor source, Func<T, object> getter)
        {
            return new BindingProxyListPropertyDescriptor<T>(name, source, getter);
        }

        #region AddPropertyDescriptorsInternal

        /// <summary>
        /// All columns from one call share the same getter, so they all read from the same reached
        /// object.
        /// </summary>
        private void AddPropertyDescriptorsInternal(string prefix, IEnumerable propertyDescriptors, Func<T, object> getter)
        {
            foreach (PropertyDescriptor typeDescriptor in propertyDescriptors)
            {
                var name = prefix + typeDescriptor.Name;
                var wrappedPropertyDescriptor = CreatePropertyDescriptor(name, typeDescriptor, getter);
                Bindings.Add(wrappedPropertyDescriptor);
            }
        }

        #endregion

        #region ITypedList implementation

        /// <summary>
        /// Without accessors, returns the registered columns in the order they were added. With
        /// accessors, only the first accessor's property type is used.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return listAccessors != null && listAccessors.Length > 0
                       ? ListBindingHelper.GetListItemProperties(listAccessors[0].PropertyType)
                       : new PropertyDescriptorCollection(Bindings.ToArray());
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return null;
        }

        #endregion
    }
}
