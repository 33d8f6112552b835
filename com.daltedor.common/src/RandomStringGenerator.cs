/*
 * Provides one shared instance, built in the static constructor, that makes random strings from
 * digits and ASCII letters using SecureRandom.
 */
using System;
using java.lang;
using java.util;

namespace com.daltedor.common
{
	
	public sealed class RandomStringGenerator:java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private RandomStringGenerator():base()
		{
			_alphaNumerics = initAlphaNumerics();
			_random = new java.security.SecureRandom();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private char[] initAlphaNumerics()
		{
			// Adds digits, then uppercase, then lowercase letters, 62 characters in all, which
			// generate uses as its modulus.
			StringBuilder builder = new StringBuilder(62);
			for (int i = '0'; i <= '9'; ++i)
			{
				builder.append((System.Char) i);
			}
			for (int i = 'A'; i <= 'Z'; ++i)
			{
				builder.append((System.Char) i);
			}
			for (int i = 'a'; i <= 'z'; ++i)
			{
				builder.append((System.Char) i);
			}
			return builder.toString().ToCharArray();
		}
		static RandomStringGenerator()
		{
			_singleton = new RandomStringGenerator();
		}
		public static RandomStringGenerator instance()
		{
			return _singleton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.String generate(int length)
		{
			StringBuilder result = new StringBuilder();
			// Appends one character per pass until the requested length is reached; a zero or
			// negative length returns an empty string.
			while (result.length() < length)
			{
				// nextInt() % 62 lies in -61..61, and Math.Abs turns it into an index from 0 to
				// 61; taking the remainder first keeps Math.Abs from ever seeing Int32.MinValue.
				result.append(
							_alphaNumerics[
											System.Math.Abs(
												_random.nextInt() % _alphaNumerics.Length
											)
										]);
			}
			return result.toString();
		}
		
		private static RandomStringGenerator _singleton;
		private char[] _alphaNumerics;
		private java.util.Random _random;
	}
}
