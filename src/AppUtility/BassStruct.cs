/*
 * Maps an object's public instance fields to and from a string-keyed dictionary. parseData looks
 * up each writable field by its name and passes the value through ConvertValue, which handles
 * strings, enums, booleans, numeric primitives, nested BassStruct subclasses built from nested
 * dictionaries, and List<T> built from a sequence or a '#'-separated string. structToDic goes the
 * other way, and ToPlain turns nested structs into dictionaries, lists into List<object> and enums
 * into int. The subclasses shown declare public fields and call parseData from their constructors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace AppUtility
{
    /// <summary>
    /// 数据结构基类：按字段名与字典互相转换
    /// </summary>
    public class BassStruct
    {
        public BassStruct()
        {
        }

        /// <summary>
        /// ConvertValue builds nested fields through a one-argument constructor taking the
        /// dictionary, so a subclass used as a field type needs a constructor of this shape.
        /// </summary>
        public BassStruct(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }

        /// <summary>
        /// 把字典中与公有字段同名的值填入字段；字典中没有的字段保持原值
        /// </summary>
        public void parseData(Dictionary<string, object> dic)
        {
            if (dic == null)
            {
                return;
            }
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                // Readonly fields are skipped, and a field with no matching key keeps its value.
                if (field.IsInitOnly || !dic.TryGetValue(field.Name, out value))
                {
                    continue;
                }
                object converted = ConvertValue(value, field.FieldType);
                // A null result is written only to reference-typed fields, so a value-typed field
                // keeps its current value when no conversion applies.
                if (converted != null || !field.FieldType.IsValueType)
                {
                    field.SetValue(this, converted);
                }
            }
        }

        /// <summary>
        /// 公有字段转成字典，发给服务器
        /// </summary>
        public virtual Dictionary<string, object> structToDic()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // Unlike parseData, this includes readonly fields, and inherited public fields are
            // included too.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                dic[field.Name] = ToPlain(field.GetValue(this));
            }
            return dic;
        }

        static object ToPlain(object value)
        {
            if (value is BassStruct)
            {
                return ((BassStruct)value).structToDic();
            }
            // Each element is flattened recursively, so a List<FightPetBaseInfo> becomes a list of
            // dictionaries.
            if (value is IList && !(value is string))
            {
                List<object> list = new List<object>();
                foreach (object item in (IList)value)
                {
                    list.Add(ToPlain(item));
                }
                return list;
            }
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            return value;
        }

        /// <summary>
        /// Returns null when no branch matches the target type.
        /// </summary>
        static object ConvertValue(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                // The invariant culture keeps the decimal point, so 1.5 becomes "1.5" on any
                // device.
                return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (type.IsEnum)
            {
                // Takes numbers or numeric strings, so "2" gives the enum member whose value is 2.
                return Enum.ToObject(type, Convert.ToInt32(value));
            }
            if (type == typeof(bool))
            {
                string s = value as string;
                // The strings "1" and "true" (in any case) give true, and every other string gives
                // false. A number gives true when it is non-zero, so 2 is true and 0 is false.
                return s != null ? (s == "1" || s.ToLower() == "true") : Convert.ToInt64(value) != 0;
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                try
                {
                    string s = value as string;
                    // A blank string gives the type's default of 0 rather than throwing.
                    if (s != null && s.Trim().Length == 0)
                    {
                        return Activator.CreateInstance(type);
                    }
                    // Only FormatException is caught. An out-of-range value, such as 300 for a
                    // byte, throws OverflowException to the caller.
                    return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return Activator.CreateInstance(type);
                }
            }
            if (typeof(BassStruct).IsAssignableFrom(type) && value is Dictionary<string, object>)
            {
                return Activator.CreateInstance(type, value);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type item = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                IEnumerable source = value as IEnumerable;
                string text = value as string;
                if (text != null)
                {
                    // The string "1#2#3" gives a List<int> of 1, 2, 3, and "1##2" gives 1, 0, 2,
                    // because the empty piece becomes 0. An empty string gives an empty list.
                    source = text.Length == 0 ? new string[0] : text.Split('#');
                }
                // A value that is neither a sequence nor a string gives an empty list.
                if (source != null)
                {
                    foreach (object o in source)
                    {
                        list.Add(ConvertValue(o, item));
                    }
                }
                return list;
            }
            return null;
        }
    }
}
