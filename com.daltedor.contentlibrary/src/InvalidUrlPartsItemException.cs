/*
 * Internal exception type with only a parameterless constructor, so it carries no message or inner
 * exception.
 */
using System;

namespace com.daltedor.contentlibrary
{
	internal class InvalidUrlPartsItemException : Exception
	{
		public InvalidUrlPartsItemException()
		{
		}
	}
}
