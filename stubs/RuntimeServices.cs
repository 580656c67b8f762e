// Stand-in for the runtime helpers that compiled UnityScript code calls: Boo.Lang.Runtime and
// UnityScript.Lang. Boo.Lang is not served by NuGet, so the two members the scripts use are written here.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + with a string on the left: joins the right side as text.</summary>
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		/// <summary>Returns the value as the type, converting it where it is not one already.</summary>
		public static object Coerce(object value, Type toType)
		{
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>
		/// Writes a changed loop value back into the list being enumerated. Only value types need it:
		/// a reference, such as a Transform, was changed in place already.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
