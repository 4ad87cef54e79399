// Stand-in for Boo.Lang's runtime (Boo.Lang.Runtime.RuntimeServices), which no registry here serves: only what src/ calls.
using System;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static object Coerce(object value, Type toType) {
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}

		public static float UnboxSingle(object value) => Convert.ToSingle(value);
	}
}
