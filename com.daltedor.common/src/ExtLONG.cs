/*
 * Wraps a long in a LONG subclass that prints the value as decimal text and offers static
 * factories from a string or a long.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using java.lang.reflect;
using org.eclipse.swt.@internal;
namespace com.daltedor.common
{
public class ExtLONG
: LONG
{
public ExtLONG(long value) : base(value)
{
}
public override string toString()
{
return Long.toString(base.value);
}
public static LONG parseLONG(string val)
{
// Long.parseLong throws NumberFormatException on null or non-numeric text, so no instance is
// built; "42" yields an ExtLONG holding 42.
return new ExtLONG(Long.parseLong(val));
}
public static LONG create(long val)
{
return new ExtLONG(val);
}
}
}
