using System;

namespace evrilix.Reporting
{
	/// <summary>
	/// Reflection helpers for matching a type against a base type or interface.
	/// </summary>
	internal static class TypeExtensions
	{
		/// <summary>
		/// Returns whether <paramref name="child"/> is, derives from or implements <paramref name="parent"/>,
		/// comparing generic type definitions, so that an open generic type matches its closed and derived types.
		/// </summary>
		internal static bool InheritsOrImplements(this Type child, Type parent)
		{
			for (var type = child; type != null; type = type.BaseType)
			{
				if (IsOrDefines(type, parent))
					return true;
			}
			foreach (var type in child.GetInterfaces())
			{
				if (IsOrDefines(type, parent))
					return true;
			}
			return false;
		}

		private static bool IsOrDefines(Type type, Type parent)
		{
			return type == parent || (type.IsGenericType && type.GetGenericTypeDefinition() == parent);
		}
	}
}
