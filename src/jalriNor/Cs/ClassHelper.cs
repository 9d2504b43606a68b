using System;
using System.Reflection;
using jalriNor.Devs;

namespace jalriNor.Cs
{
    public class ClassHelper
    {
        /**
         * 获取某个类上面标记的某个属性
         */

        public static T GetAttribute<T>(MemberInfo memberInfo) where T : Attribute
        {
            // Returns null if the attribute is absent, and throws if the member carries more than
            // one of it.
            return (T)Attribute.GetCustomAttribute(memberInfo, typeof(T));
        }

        /// <summary>
        /// 打印的时候一些东西
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string ToString<T>(T t)
        {
            if (t == null)
            {
                return null;
            }
            // For a class holding one field hp = 3, this builds "[Foo\n    hp:3\n]".
            string str = "[";
            string clzName = t.GetType().Name;

            str = str + clzName + "\n";
            var fields = GetFields(t);
            for (int i = 0; i < fields.Length; i++)
            {
                string name = "    " + fields[i].Name + ":{0}\n";
                // A field value containing braces is not treated as a format item, because it is
                // passed as an argument.
                str += string.Format(name, fields[i].GetValue(t));
            }
            str += "]";
            return str;
        }


        public static object GetValue<T>(T t, string fieldName)
        {
            if (t == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            // Only instance fields of the runtime type are searched; properties are not.
            var fields = GetFields(t);
            foreach (var tempField in fields)
            {
                if (tempField.Name.Equals(fieldName))
                {
                    return tempField.GetValue(t);
                }
            }
            return null;
        }

        /// <summary>
        /// 获取类的属性,private,public 等等
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static FieldInfo[] GetFields<T>(T t)
        {
            // Fields that are private to a base class are not included, because only the declared
            // type's non-public fields are returned. Throws if t is null.
            FieldInfo[] infos = t.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return infos;
        }

        /// <summary>
        /// 获取类的属性信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static FieldInfo[] GetFields<T>()
        {
            // Needs a parameterless constructor, since it builds an instance just to read the
            // field list.
            T t = Activator.CreateInstance<T>();
            return GetFields(t);
        }

        /// <summary>
        /// 获取类的Property,private,public 等等
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static PropertyInfo[] GetProperties<T>(T t)
        {
            PropertyInfo[] infos = t.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return infos;
        }

        /// <summary>
        /// 获取类的Property信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static PropertyInfo[] GetProperties<T>()
        {
            T t = Activator.CreateInstance<T>();
            return GetProperties(t);
        }

        /// <summary>
        /// 设置某个类属性的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetProperty<T>(T obj, String propertyName, object value)
        {
            try
            {
                // Uses the static type T, not the runtime type, and only public properties;
                // failures are only logged.
                Type t = typeof(T);

                PropertyInfo info = t.GetProperty(propertyName);
                info.SetValue(obj, value, null);
            }
            catch (Exception e)
            {
                Logger.E(e.ToString());
            }
        }

        /// <summary>
        /// 设置某个类属性的值 ,支持递归
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetProperty(String typeName, Object obj, String propertyName, object value)
        {
            try
            {
                // For "A.B.Cls" this first tries "A.B.Cls, A.B", the namespace as the assembly name,
                // then the name alone, which finds the project's own types.
                string name = typeName.LastIndexOf(".") > 0 ? typeName + ", " + typeName.Substring(0, typeName.LastIndexOf(".")) : typeName;
                Type t = Type.GetType(name) ?? Type.GetType(typeName);
                Logger.D("name:" + name);
                // Dotted paths recurse: "star.rate" gets star, sets its rate, and then writes star
                // back.
                if (propertyName.Contains("."))//star.rate
                {
                    int index = propertyName.IndexOf(".");
                    string first = propertyName.Substring(0, index);
                    string surplus = propertyName.Substring(index + 1, propertyName.Length - index - 1);
                    PropertyInfo info = t.GetProperty(first);
                    object o = info.GetValue(obj, null);
                    SetProperty(info.PropertyType.FullName, o, surplus, value);
                    // Writing back is needed for value-type properties, whose copy would otherwise
                    // be lost.
                    info.SetValue(obj, o, null);

                }
                else
                {
                    PropertyInfo info = t.GetProperty(propertyName);
                    info.SetValue(obj, value, null);
                }

            }
            catch (Exception e)
            {
                Logger.E(e.ToString());
            }
        }

        /// <summary>
        /// 设置某个类属性的值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetProperty(Type type, Object obj, String propertyName, object value)
        {
            try
            {
                PropertyInfo info = type.GetProperty(propertyName);
                info.SetValue(obj, value, null);

            }
            catch (Exception e)
            {
                Logger.E(e.ToString());
            }
        }

        /// <summary>
        /// clone，逐个复制字段的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static T DeepClone<T>(T t)
        {
            // Copies the field values one by one: the reference fields still share their objects,
            // so this is only a shallow copy.
            FieldInfo[] infos = t.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            // Requires a parameterless constructor. The copy is of the runtime type, and a struct
            // is boxed once so that each SetValue writes into the copy that is returned.
            object newT = Activator.CreateInstance(t.GetType());
            for (int i = 0; i < infos.Length; i++)
            {
                FieldInfo info = infos[i];
                object fieldValue = info.GetValue(t);

                info.SetValue(newT, fieldValue);
            }

            return (T)newT;
        }
    }
}
