/*
 * Pulls members, names and dotted paths out of selector lambdas such as x => x.A.B, and resolves
 * such paths against a type. Every lambda reader first strips Convert nodes through Unwrap, so
 * boxed selectors are read like plain ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>Reads property names and paths out of selector expressions such as x => x.Value.Name.</summary>
    public static class ReflectionHelpers
    {
        public static string GetPropertyName<T>(Expression<Func<T>> propertySelector)
        {
            return GetMember(propertySelector).Name;
        }

        public static string GetPropertyName<TObject, TProperty>(Expression<Func<TObject, TProperty>> propertySelector)
        {
            return GetMember(propertySelector).Name;
        }

        public static PropertyInfo GetPropertyInfo(LambdaExpression propertySelector)
        {
            // A selector that names a field yields a FieldInfo, which fails this cast and throws.
            var property = GetMember(propertySelector) as PropertyInfo;
            if (property == null)
                throw new ArgumentException("The expression does not select a property.", "propertySelector");
            return property;
        }

        /// <summary>
        /// The public instance property named by a path such as "A.B" (B of the type of A), or null
        /// when the type has no such property.
        /// </summary>
        public static PropertyInfo GetPropertyInfo(Type type, string propertyPath)
        {
            PropertyInfo property = null;
            if (type == null || string.IsNullOrEmpty(propertyPath))
                return null;

            // Each segment is looked up on the type of the one before: for "A.B", A is found on
            // type, then B on A's property type. The last property found is returned, and a
            // missing segment gives null.
            foreach (var name in propertyPath.Split('.'))
            {
                property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                    return null;
                type = property.PropertyType;
            }

            return property;
        }

        /// <summary>The dotted path of the selected members: x => x.A.B gives "A.B".</summary>
        public static string GetPropertyPath(LambdaExpression propertySelector)
        {
            var names = new System.Collections.Generic.List<string>();
            // The chain is walked from the outermost member inward, inserting each name at the
            // front: x => x.A.B reads B, then A, then stops at the parameter x, giving "A.B".
            var member = Unwrap(propertySelector.Body) as MemberExpression;
            while (member != null)
            {
                names.Insert(0, member.Member.Name);
                member = Unwrap(member.Expression) as MemberExpression;
            }

            if (names.Count == 0)
                throw new ArgumentException("The expression does not select a member.", "propertySelector");
            return string.Join(".", names);
        }

        /// <summary>The parameter types of a delegate type's Invoke method.</summary>
        public static Type[] GetDelegateParameterTypes(Type delegateType)
        {
            return delegateType.GetMethod("Invoke").GetParameters().Select(x => x.ParameterType).ToArray();
        }

        public static string GetDirectoryName(Assembly assembly)
        {
            // CodeBase is a file URI; Uri.LocalPath turns it into a file system path before its
            // folder is taken.
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }

        private static MemberInfo GetMember(LambdaExpression expression)
        {
            var member = Unwrap(expression.Body) as MemberExpression;
            // Bodies that are method calls, constants or the parameter itself are not member
            // accesses and throw.
            if (member == null)
                throw new ArgumentException("The expression does not select a member.", "expression");
            return member.Member;
        }

        private static Expression Unwrap(Expression expression)
        {
            // Selectors boxed to object, such as those made by CastToObject, wrap the member
            // access in Convert; x => (object)x.Count unwraps to x.Count.
            while (expression != null && (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked))
                expression = ((UnaryExpression)expression).Operand;
            return expression;
        }
    }
}
