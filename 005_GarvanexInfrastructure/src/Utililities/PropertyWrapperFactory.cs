using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>Reads and writes one property of an object, chosen by a selector expression.</summary>
    public interface IPropertyWrapper<TObject, TProperty> : IPropertyWrapper
    {
        string Name { get; }

        TProperty Get(TObject @object);

        void Set(TObject @object, TProperty value);
    }

    /// <summary>Reads and writes one property of an object without knowing its types.</summary>
    public interface IPropertyWrapper
    {
        string Name { get; }

        object Get(object @object);

        void Set(object @object, object value);
    }

    public static class PropertyWrapperFactory
    {
        /// <summary>A wrapper of the selected property; nonPublic lets it use a private getter or setter.</summary>
        public static IPropertyWrapper<TObject, TProperty> CreatePropertyWrapper<TObject, TProperty>(Expression<Func<TObject, TProperty>> selector, bool nonPublic)
        {
            return new PropertyWrapper<TObject, TProperty>(selector, nonPublic);
        }
    }

    /// <summary>Reads and writes the property that a selector expression names.</summary>
    public sealed class PropertyWrapper<TObject, TProperty> : IPropertyWrapper<TObject, TProperty>, IPropertyWrapper
    {
        private readonly MethodInfo _getter;
        private readonly MethodInfo _setter;

        public PropertyWrapper(Expression<Func<TObject, TProperty>> selector, bool nonPublic = false)
            : this(ReflectionHelpers.GetPropertyInfo(selector), nonPublic)
        {
        }

        public PropertyWrapper(PropertyInfo property, bool nonPublic)
        {
            Name = property.Name;
            _getter = property.GetGetMethod(nonPublic);
            _setter = property.GetSetMethod(nonPublic);
        }

        public string Name { get; private set; }

        public TProperty Get(TObject @object)
        {
            return (TProperty)_getter.Invoke(@object, null);
        }

        public void Set(TObject @object, TProperty value)
        {
            _setter.Invoke(@object, new object[] { value });
        }

        object IPropertyWrapper.Get(object @object)
        {
            return Get((TObject)@object);
        }

        void IPropertyWrapper.Set(object @object, object value)
        {
            Set((TObject)@object, (TProperty)value);
        }
    }

    public static class ExpressionExtensions
    {
        /// <summary>The name of the property the selector reads.</summary>
        public static string GetPropertyName<T, TResult>(this Expression<Func<T, TResult>> selector)
        {
            return ReflectionHelpers.GetPropertyName(selector);
        }

        /// <summary>The same selector with its result boxed to object.</summary>
        public static Expression<Func<T, object>> CastToObject<T, TResult>(this Expression<Func<T, TResult>> selector)
        {
            return Expression.Lambda<Func<T, object>>(Expression.Convert(selector.Body, typeof(object)), selector.Parameters);
        }
    }

    /// <summary>Orders types by their full names.</summary>
    public class TypeComparer : System.Collections.Generic.IComparer<Type>
    {
        public static readonly TypeComparer Default = new TypeComparer();

        public int Compare(Type x, Type y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;
            return string.CompareOrdinal(x.FullName, y.FullName);
        }
    }
}
