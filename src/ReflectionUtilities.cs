using System.Collections.Generic;
using System.Reflection;

namespace Stuff
{
    public class ReflectionUtilities
    {
        /// <summary>
        /// The values of the instance fields, public or not, that U itself declares with type T;
        /// unset ones are included as null.
        /// </summary>
        public static List<T> CollectAllFields<T, U>(U obj)
        {
            List<T> values = new List<T>();
            foreach (FieldInfo field in typeof(U).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.FieldType == typeof(T))
                    values.Add((T)field.GetValue(obj));
            }
            return values;
        }
    }
}
