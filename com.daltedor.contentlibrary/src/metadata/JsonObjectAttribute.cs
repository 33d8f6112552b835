/*
 * Marker attribute that opts a class into JsonSerializer's dictionary conversion.
 */
using System;

namespace com.daltedor.contentlibrary.metadata {
	internal class JsonObjectAttribute : Attribute {
	}
}
