/*
 * JSON value kinds, and the float width used for numbers.
 */
using System;

namespace YMMJSONUtils {
	public enum JObjectKind {
		Object, Array, String, Number, Boolean, Null
	}
	
	public enum FloatSize {
		Double, Single
	}
}
