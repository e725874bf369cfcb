/*
 * Turns lambda expressions into property metadata, names, getter and setter delegates, and reads
 * or writes instance members by name. GetPropertyInfo is the shared validation step for the
 * two-type-parameter name overloads, the mutator and the accessor. The single-parameter name
 * overloads repeat only part of those checks, and the expression-value helpers cast the lambda
 * body directly. The private-member helpers look only at non-public instance members of a runtime
 * type and throw ArgumentException when nothing matches.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace CSM.Common {
    public static class ReflectionHelpers {
        /// <summary>
        /// The body must be a plain member access naming a property, so x =&gt; x.Method() fails
        /// the first check and x =&gt; x.field the second. The property's ReflectedType must equal
        /// TSource or be one of its base classes. A nested access such as x =&gt; x.Child.Name
        /// yields Child's type, so it is rejected unless that type is related to TSource.
        /// </summary>
        public static PropertyInfo GetPropertyInfo<TSource, TValue> (Expression<Func<TSource, TValue>> propertyLambda) {
            Type type = typeof (TSource);

            MemberExpression member = propertyLambda.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda));

            PropertyInfo propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
                throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda));

            if (type != propInfo.ReflectedType &&
                !type.IsSubclassOf (propInfo.ReflectedType))
                throw new ArgumentException (string.Format ("Expresion '{0}' refers to a property that is not from type {1}.", propertyLambda, type));

            return propInfo;
        }

        /// <summary>
        /// The source argument is never read; it only lets the compiler infer TSource from an
        /// instance.
        /// </summary>
        public static string GetPropertyName<TSource, TValue> (TSource source, Expression<Func<TSource, TValue>> propertyLambda) {
            PropertyInfo propInfo = GetPropertyInfo<TSource, TValue> (propertyLambda);
            return propInfo.Name;
        }

        public static string GetPropertyName<TSource, TValue> (Expression<Func<TSource, TValue>> propertyLambda) {
            PropertyInfo propInfo = GetPropertyInfo<TSource, TValue> (propertyLambda);
            return propInfo.Name;
        }

        /// <summary>
        /// Used with closures such as () =&gt; obj.Prop. It makes the same two body checks, but
        /// there is no parameter type to compare the owner against.
        /// </summary>
        public static string GetPropertyName<TValue> (Expression<Func<TValue>> propertyLambda) {
            MemberExpression member = propertyLambda.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda));

            PropertyInfo propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
                throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda));

            return propInfo.Name;
        }

        /// <summary>
        /// Because the lambda returns object, a value-type property arrives wrapped in a Convert
        /// node, which is unwrapped here; any other unary node throws. A non-member body fails the
        /// cast with InvalidCastException. Fields are accepted, since only Member.Name is read.
        /// </summary>
        public static string GetPropertyName<TObject> (Expression<Func<TObject, object>> exp) {
            Expression body = exp.Body;
            UnaryExpression ubody = body as UnaryExpression;
            if (ubody != null) {
                if (ubody.NodeType != ExpressionType.Convert)
                    throw new ArgumentException ("Invalid property expression.", "exp");
                body = ubody.Operand;
            }
            var memberExp = (MemberExpression) body;
            return memberExp.Member.Name;
        }

        /// <summary>
        /// The setter is looked up once, and each call of the returned delegate goes through
        /// MethodInfo.Invoke with a new argument array. If no setter matches nonPublic, method is
        /// null and the failure appears only when the delegate runs.
        /// </summary>
        public static Action<TObject, TProperty> GetPropertyMutator<TObject, TProperty> (Expression<Func<TObject, TProperty>> propertyLambda, bool nonPublic = false) {
            PropertyInfo prop = GetPropertyInfo<TObject, TProperty> (propertyLambda);
            MethodInfo method = prop.GetSetMethod (nonPublic);
            return (o, p) => method.Invoke (o, new object[] {p});
        }

        /// <summary>
        /// This is the getter counterpart of GetPropertyMutator; the cast unboxes the invoked
        /// result back to TProperty.
        /// </summary>
        public static Func<TObject, TProperty> GetPropertyAccessor<TObject, TProperty> (Expression<Func<TObject, TProperty>> propertyLambda, bool nonPublic = false) {
            PropertyInfo prop = GetPropertyInfo<TObject, TProperty> (propertyLambda);
            MethodInfo method = prop.GetGetMethod (nonPublic);
            return o => (TProperty) method.Invoke (o, null);
        }

        /// <summary>
        /// There is no GetPropertyInfo validation here: a method-call or field body fails the casts
        /// with InvalidCastException, and the owner type is not checked.
        /// </summary>
        public static TValue GetExpressionValue<TObject, TValue> (TObject obj, Expression<Func<TObject, TValue>> exp) {
            var memberExpression = (MemberExpression) exp.Body;
            var prop = (PropertyInfo) memberExpression.Member;
            return (TValue) prop.GetValue (obj);
        }

        public static void SetExpressionValue<TObject, TValue> (TObject obj, Expression<Func<TObject, TValue>> exp, TValue value) {
            var memberExpression = (MemberExpression) exp.Body;
            var prop = (PropertyInfo) memberExpression.Member;
            prop.SetValue (obj, value);
        }

        /// <summary>
        /// The field is looked up on the runtime type. Private fields declared on a base class are
        /// not returned by that lookup, so they throw here just like a misspelled name.
        /// </summary>
        public static void SetPrivateField (object obj, string name, object value) {
            FieldInfo fi = obj.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance);

            if (fi == null)
                throw new ArgumentException ();
            
            fi.SetValue (obj, value);
        }

        public static object GetPrivateField (object obj, string name) {
            FieldInfo fi = obj.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance);

            if (fi == null)
                throw new ArgumentException ();

            return fi.GetValue (obj);
        }

        /// <summary>
        /// Only non-public instance methods are searched. If several overloads share the name,
        /// GetMethod throws AmbiguousMatchException.
        /// </summary>
        public static MethodInfo GetPrivateMethod (Type type, string name) {
            MethodInfo mi = type.GetMethod (name, BindingFlags.NonPublic | BindingFlags.Instance);

            if (mi == null)
                throw new ArgumentException ();
            
            return mi;
        }

        /// <summary>
        /// Resolves through the object's runtime type, which is why null must be rejected before
        /// GetType.
        /// </summary>
        public static MethodInfo GetPrivateMethod (object obj, string name) {
            if (obj == null)
                throw new ArgumentNullException ();
            
            return GetPrivateMethod (obj.GetType (), name);
        }
    }
}
