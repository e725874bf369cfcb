// Stand-in for the central server's client API: deep copies of objects, as a transfer over the wire makes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace CentralServer
{
    internal static class ObjectCopier
    {
        public static T DeepCopy<T>(T source)
        {
            if (source == null)
                return default(T);
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Copies an object that a client sent into a fresh instance of the server's own class for
        /// its kind (a client may send a class of its own derived from it), then deep-copies that.
        /// </summary>
        public static CSObject ToServerObject(ICSObject source)
        {
            var type = ObjectClasses.GetClass(source.ObjectType);
            if (type == null)
                return null;
            CSObject target;
            if (source.GetType() == type)
            {
                target = (CSObject)source;
            }
            else
            {
                target = (CSObject)Activator.CreateInstance(type, true);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsNotSerialized || !field.DeclaringType.IsInstanceOfType(source))
                            continue;
                        field.SetValue(target, field.GetValue(source));
                    }
                }
                // A class of the client's own may carry the values in properties only.
                foreach (var property in type.GetProperties().Where(x => x.CanWrite && x.GetIndexParameters().Length == 0))
                {
                    var sourceProperty = source.GetType().GetProperty(property.Name, property.PropertyType);
                    if (sourceProperty == null || !sourceProperty.CanRead || property.DeclaringType.IsInstanceOfType(source))
                        continue;
                    property.SetValue(target, sourceProperty.GetValue(source, null), null);
                }
            }
            return DeepCopy(target);
        }
    }
}
