/*
 * Turns message objects into bytes on a ByteBuffer and back by reflection, with no per-class code.
 * Both directions walk the same cached field list from _GetFields and choose the layout from the
 * declared field type in _Write and _Read. The two must therefore stay mirror images: any type
 * added to one needs the same byte layout in the other. Types with no layout throw
 * NotSupportedException only when they are reached.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace JZWLEngine.Net.Sockets
{
	/// <summary>
	/// The one wire format of the message classes. A class is its public instance fields in
	/// declaration order (base class first); bool, byte, sbyte, short, ushort, int, uint, long,
	/// float, double as in ByteBuffer; an enum as its underlying number; string length-prefixed UTF-8; arrays and List&lt;T&gt; an int
	/// count then the items (null is written as empty); a class inside another a byte null flag
	/// (1 = present) then its fields. The object passed in is written without a flag.
	/// </summary>
	public static class PackageConverter
	{
		/// <summary>
		/// Field lists are built once per type and shared across threads; the order in each array
		/// is the wire order.
		/// </summary>
		static readonly ConcurrentDictionary<Type, FieldInfo[]> _fields = new ConcurrentDictionary<Type, FieldInfo[]>();

		/// <summary>
		/// The runtime type decides the top level. A top-level class is written without a presence
		/// flag, while a top-level array writes a count and flags each item. For example, an
		/// Update_achievementDown[] of two items takes 4 + 2 × (1 + 4 + 1 + 4) = 24 bytes.
		/// </summary>
		public static void ObjectToPackage(object obj, ByteBuffer buffer)
		{
			Type type = obj.GetType();
			if (_IsClass(type))
			{
				_WriteFields(obj, type, buffer);
			}
			else
			{
				_Write(obj, type, buffer);
			}
		}

		public static T PackageToObject<T>(ByteBuffer buffer)
		{
			return (T)PackageToObject(typeof(T), buffer);
		}

		public static object PackageToObject(Type type, ByteBuffer buffer)
		{
			if (_IsClass(type))
			{
				return _ReadFields(type, buffer);
			}
			return _Read(type, buffer);
		}

		#region 写
		static void _WriteFields(object obj, Type type, ByteBuffer buffer)
		{
			foreach (FieldInfo f in _GetFields(type))
			{
				// The declared field type, not the value's runtime type, picks the layout, so a
				// subclass object in a base-typed field writes only the base fields.
				_Write(f.GetValue(obj), f.FieldType, buffer);
			}
		}

		static void _Write(object value, Type type, ByteBuffer buffer)
		{
			if (type == typeof(int)) buffer.WriteInt((int)value);
			else if (type == typeof(string)) buffer.WriteString((string)value);
			else if (type == typeof(byte)) buffer.WriteByte((byte)value);
			else if (type == typeof(long)) buffer.WriteLong((long)value);
			else if (type == typeof(short)) buffer.WriteShort((short)value);
			else if (type == typeof(bool)) buffer.WriteBool((bool)value);
			else if (type == typeof(sbyte)) buffer.WriteSByte((sbyte)value);
			else if (type == typeof(ushort)) buffer.WriteUShort((ushort)value);
			else if (type == typeof(uint)) buffer.WriteUInt((uint)value);
			else if (type == typeof(float)) buffer.WriteFloat((float)value);
			else if (type == typeof(double)) buffer.WriteDouble((double)value);
			else if (type.IsEnum) _Write(Convert.ChangeType(value, Enum.GetUnderlyingType(type)), Enum.GetUnderlyingType(type), buffer);
			else if (type.IsArray || _IsList(type))
			{
				// A null array or list writes count 0, so it reads back as an empty one, never as
				// null.
				IList list = (IList)value;
				Type itemType = _ItemType(type);
				int count = list == null ? 0 : list.Count;
				buffer.WriteInt(count);
				for (int i = 0; i < count; ++i)
				{
					_Write(list[i], itemType, buffer);
				}
			}
			else if (_IsClass(type))
			{
				// A nested object costs one extra byte: 1 followed by its fields, or a lone 0 for
				// null.
				buffer.WriteBool(value != null);
				if (value != null) _WriteFields(value, type, buffer);
			}
			else
			{
				// Structs, char, decimal, interfaces and any other type not listed above end up
				// here.
				throw new NotSupportedException("PackageConverter: no wire form for " + type);
			}
		}
		#endregion

		#region 读
		static object _ReadFields(Type type, ByteBuffer buffer)
		{
			// Passing true lets a class with only a private parameterless constructor be built;
			// its fields are then overwritten in wire order.
			object obj = Activator.CreateInstance(type, true);
			foreach (FieldInfo f in _GetFields(type))
			{
				f.SetValue(obj, _Read(f.FieldType, buffer));
			}
			return obj;
		}

		static object _Read(Type type, ByteBuffer buffer)
		{
			if (type == typeof(int)) return buffer.ReadInt();
			if (type == typeof(string)) return buffer.ReadString();
			if (type == typeof(byte)) return buffer.ReadByte();
			if (type == typeof(long)) return buffer.ReadLong();
			if (type == typeof(short)) return buffer.ReadShort();
			if (type == typeof(bool)) return buffer.ReadBool();
			if (type == typeof(sbyte)) return buffer.ReadSByte();
			if (type == typeof(ushort)) return buffer.ReadUShort();
			if (type == typeof(uint)) return buffer.ReadUInt();
			if (type == typeof(float)) return buffer.ReadFloat();
			if (type == typeof(double)) return buffer.ReadDouble();
			// The underlying number is read and converted back, so a number with no named member
			// still becomes an enum value.
			if (type.IsEnum) return Enum.ToObject(type, _Read(Enum.GetUnderlyingType(type), buffer));
			if (type.IsArray)
			{
				int count = buffer.ReadInt();
				// The count read sizes the array exactly; a negative count makes
				// Array.CreateInstance throw.
				Array array = Array.CreateInstance(type.GetElementType(), count);
				for (int i = 0; i < count; ++i)
				{
					array.SetValue(_Read(type.GetElementType(), buffer), i);
				}
				return array;
			}
			if (_IsList(type))
			{
				int count = buffer.ReadInt();
				// The List<T> is created through its parameterless constructor and filled with
				// Add.
				IList list = (IList)Activator.CreateInstance(type);
				for (int i = 0; i < count; ++i)
				{
					list.Add(_Read(_ItemType(type), buffer));
				}
				return list;
			}
			if (_IsClass(type))
			{
				// This matches the flag written by _Write: a 0 yields null without reading any
				// fields.
				return buffer.ReadBool() ? _ReadFields(type, buffer) : null;
			}
			throw new NotSupportedException("PackageConverter: no wire form for " + type);
		}
		#endregion

		static FieldInfo[] _GetFields(Type type)
		{
			return _fields.GetOrAdd(type, t =>
			{
				List<Type> chain = new List<Type>();
				// Classes are visited derived-first and each is inserted at the front, so the
				// chain ends base-first; for B : A the order is A, then B.
				for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
				{
					chain.Insert(0, c);
				}
				List<FieldInfo> ret = new List<FieldInfo>();
				foreach (Type c in chain)
				{
					FieldInfo[] own = c.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
					// GetFields promises no order, so each class's own fields are sorted by
					// metadata token to get the order in which they are declared.
					Array.Sort(own, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
					ret.AddRange(own);
				}
				return ret.ToArray();
			});
		}

		static bool _IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		static Type _ItemType(Type type)
		{
			return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
		}

		static bool _IsClass(Type type)
		{
			// Strings, arrays and List<T> are classes to the runtime but have their own layouts,
			// so they are kept out of the field walk.
			return type.IsClass && type != typeof(string) && !type.IsArray && !_IsList(type);
		}
	}
}
