/*
 * Marker attribute with no properties; applying it carries no data.
 */
using System;

namespace Daltedor.Native {
public class WebFactoryAttribute : Attribute {
	public WebFactoryAttribute() { }
}
}
