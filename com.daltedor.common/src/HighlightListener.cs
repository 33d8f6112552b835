/*
 * Highlights every case-insensitive occurrence of a search string in the lines of an SWT
 * StyledText by acting as its line style listener. For each line event, lineGetStyle first strips
 * earlier highlight ranges from event.styles, then, if a string is set, finds its matches and
 * turns them into HighLightStyle ranges. mergeAndSortStyles splits the line's existing ranges
 * wherever a highlight overlaps them, so the overlapped parts keep their own attributes but take
 * the highlight background. It then returns everything ordered by start offset. The only shared
 * state is the string stored by setHighlightedString, which is read on each event.
 */
using System;
using System.Collections;

using com.daltedor.common.collections;

using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using java.util;
using IKVM.Attributes;
using JavaAttribute = IKVM.Attributes.SignatureAttribute;

namespace com.daltedor.common
{
	/// <summary>
	/// Line style listener whose state is the string to highlight; an empty or null string means
	/// only earlier highlight ranges are removed.
	/// </summary>
	[Implements(new String[]
	{
		"org.eclipse.swt.custom.LineStyleListener"
	})]
	public class HighlightListener : java.lang.Object, org.eclipse.swt.custom.LineStyleListener
	{
		// Null until setHighlightedString is called; null and empty both disable highlighting.
		private System.String _highlightedString;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{ 159, 99, 162, 104, 105, 98, 103, 101,
					107, 11, 202, 125
			})]
		private static void  removeHighlightStyles(org.eclipse.swt.custom.LineStyleEvent event_Renamed)
		{
			// Filters out HighLightStyle instances so that the only highlights left for this line
			// are the ones built for the current string in the same call.
			org.eclipse.swt.custom.StyleRange[] originalStyles = event_Renamed.styles;
			// A null or empty styles array is left as it is.
			if (JColl.isNullOrEmpty(originalStyles))
			{
				return;
			}
			System.Collections.ArrayList filteredStyles = new System.Collections.ArrayList();
			for (int i = 0; i < originalStyles.Length; i++)
			{
				if (!(originalStyles[i] is HighLightStyle))
				{
					filteredStyles.Add(originalStyles[i]);
				}
			}
			// Ordinary ranges keep their relative order; only the marker-typed highlight ranges
			// are dropped.
			event_Renamed.styles = (org.eclipse.swt.custom.StyleRange[]) filteredStyles.ToArray(typeof(org.eclipse.swt.custom.StyleRange));
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{ 159, 101, 98, 104, 99, 103, 99, 59,
					144
			})]
		private static org.eclipse.swt.custom.StyleRange[] createHighlightStyles(org.eclipse.swt.custom.LineStyleEvent event_Renamed, System.String currentHighlightedString)
		{
			// Builds one highlight range per match in this line, with offsets in document
			// coordinates rather than line coordinates.
			System.String lineText = event_Renamed.lineText;
			int indexOfSearchedText = - 1;
			System.Collections.ArrayList highlightedStyles = new System.Collections.ArrayList();
			// Starts at index 0 and resumes one character past each match, so overlapping matches
			// are all found: "aa" in "aaa" yields matches at 0 and 1. The loop ends when the
			// search returns a negative value.
			while ((indexOfSearchedText = JTextUtil.indexOfCaseInsensitive(lineText, currentHighlightedString, indexOfSearchedText + 1)) >= 0)
			{
				// Adding lineOffset converts the in-line index to a document offset: a match at 3
				// on a line starting at 120 gives start 123 and length equal to the search
				// string's length.
				highlightedStyles.Add(getHighlightStyle(event_Renamed.lineOffset + indexOfSearchedText, currentHighlightedString.Length));
			}
			return (org.eclipse.swt.custom.StyleRange[]) highlightedStyles.ToArray(typeof(org.eclipse.swt.custom.StyleRange));
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 136, 98, 105, 131, 105, 131, 110,
				142, 110, 174, 131, 122, 124, 104, 136,
				116, 124, 113, 111, 119, 171, 127, 5,
				111, 111, 127, 0, 111, 139, 159, 5,
				111, 119, 127, 0, 208, 111, 111, 111,
				111, 139, 111, 119, 127, 0, 208, 124,
				111, 119, 139, 127, 5, 111, 127, 0,
				111, 139, 127, 5, 111, 119, 127, 0,
				208, 111, 111, 139, 111, 119, 127, 0,
				203, 106, 106, 138, 106, 106, 138, 99,
				227, 159, 176, 237, 160, 84, 100, 227,
				159, 170, 236, 160, 89, 100, 131, 227,
				159, 161, 230, 160, 98, 104, 106, 138,
				168, 138
			})]
		protected internal static org.eclipse.swt.custom.StyleRange[] mergeAndSortStyles(org.eclipse.swt.custom.StyleRange[] originalStyles, org.eclipse.swt.custom.StyleRange[] highlightStyles)
		{
			// If either side is empty, nothing needs splitting and the other array is returned as
			// is; in that case the result is not re-sorted.
			if (JColl.isNullOrEmpty(originalStyles))
			{
				return highlightStyles;
			}
			if (JColl.isNullOrEmpty(highlightStyles))
			{
				return originalStyles;
			}
			// Copies both arrays into mutable lists, because each split replaces one original and
			// one highlight with their pieces.
			System.Collections.ArrayList orgStyles = new System.Collections.ArrayList((System.Int32) originalStyles.Length);
			orgStyles.AddRange(new System.Collections.ArrayList(originalStyles));
			System.Collections.ArrayList hightStyles = new System.Collections.ArrayList((System.Int32) highlightStyles.Length);
			hightStyles.AddRange(new System.Collections.ArrayList(highlightStyles));
			// Repeats a full scan after every single split until a pass finds no overlapping pair
			// of an original and a highlight range.
			while (true)
			{
				System.Boolean changeMade = false;
				System.Collections.IEnumerator orgItr = orgStyles.GetEnumerator();
				while (orgItr.MoveNext())
				{
					org.eclipse.swt.custom.StyleRange curOrgStyle = (org.eclipse.swt.custom.StyleRange) orgItr.Current;
					System.Collections.IEnumerator hightItr = hightStyles.GetEnumerator();
					while (hightItr.MoveNext())
					{
						System.Collections.ArrayList addedItems = new System.Collections.ArrayList();
						System.Collections.ArrayList addedStyles = new System.Collections.ArrayList();
						org.eclipse.swt.custom.StyleRange curHightStyle = (org.eclipse.swt.custom.StyleRange) hightItr.Current;
						// Two cases follow, depending on whether the original starts at or before
						// the highlight or after it; ranges that merely touch, where one ends
						// exactly where the other starts, are not split.
						if (curOrgStyle.start <= curHightStyle.start)
						{
							if (curOrgStyle.start + curOrgStyle.length > curHightStyle.start)
							{
								//AddedItemsList is left list after we intersect two segments.
								//if orgStyle start before hightStyle add left segment to AddedItemsList 
								if (curOrgStyle.start < curHightStyle.start)
								{
									org.eclipse.swt.custom.StyleRange styleToAdd = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
									styleToAdd.length = curHightStyle.start - curOrgStyle.start;
									addedItems.Add(styleToAdd);
								}

								//AddedItems is middle list after we intersect two segments.
								// if hightStyle ends after orgStyle add middle segment to AddedItemsList
								if (curHightStyle.start + curHightStyle.length >= curOrgStyle.start + curOrgStyle.length)
								{
									// Highlight reaches or passes the original's end: the overlap
									// runs from the highlight start to the original end with the
									// highlight background.
									org.eclipse.swt.custom.StyleRange styleToAdd = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
									styleToAdd.start = curHightStyle.start;
									styleToAdd.length = curOrgStyle.start + curOrgStyle.length - styleToAdd.start;
									styleToAdd.background = curHightStyle.background;
									addedItems.Add(styleToAdd);
									if (curHightStyle.start + curHightStyle.length > curOrgStyle.start + curOrgStyle.length)
									{
										// The part of the highlight beyond the original goes back
										// into the highlight list so it can still be matched
										// against other originals.
										org.eclipse.swt.custom.StyleRange rest = (org.eclipse.swt.custom.StyleRange) curHightStyle.clone();
										rest.start = curOrgStyle.start + curOrgStyle.length;
										rest.length = curHightStyle.start + curHightStyle.length - rest.start;
										addedStyles.Add(rest);
									}
								}
								else
								{
									// Highlight lies inside the original. Example: original [0,10)
									// and highlight [5,8) become [0,5) unchanged, [5,8) with the
									// highlight background and [8,10) unchanged.
									org.eclipse.swt.custom.StyleRange styleToAdd = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
									styleToAdd.start = curHightStyle.start;
									styleToAdd.length = curHightStyle.length;
									styleToAdd.background = curHightStyle.background;
									addedItems.Add(styleToAdd);
									// after intersection add right list to AddedItemsList
									// AddedItemsList is right list after we intersect two segments.
									org.eclipse.swt.custom.StyleRange styleToAdd2 = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
									styleToAdd2.start = curHightStyle.start + curHightStyle.length;
									styleToAdd2.length = curOrgStyle.start + curOrgStyle.length - styleToAdd2.start;
									addedItems.Add(styleToAdd2);
								}
							}
						}
						else
						{
							if (curHightStyle.start + curHightStyle.length > curOrgStyle.start)
							{
								// The original starts inside the highlight: the highlight part
								// before the original start stays a highlight range. Example:
								// highlight [2,10) and original [4,6) give highlight [2,4).
								org.eclipse.swt.custom.StyleRange rest = (org.eclipse.swt.custom.StyleRange) curHightStyle.clone();
								rest.length = curOrgStyle.start - curHightStyle.start;
								addedStyles.Add(rest);
								if (curOrgStyle.start + curOrgStyle.length >= curHightStyle.start + curHightStyle.length)
								{
									// Original reaches or passes the highlight's end: only the
									// overlapping part takes the highlight background.
									org.eclipse.swt.custom.StyleRange styleToAdd = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
									styleToAdd.length = curHightStyle.start + curHightStyle.length - curOrgStyle.start;
									styleToAdd.background = curHightStyle.background;
									addedItems.Add(styleToAdd);
									//after intersection add right list to AddedItemsList
									if (curOrgStyle.start + curOrgStyle.length > curHightStyle.start + curHightStyle.length)
									{
										org.eclipse.swt.custom.StyleRange rest2 = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
										rest2.start = curHightStyle.start + curHightStyle.length;
										rest2.length = curOrgStyle.start + curOrgStyle.length - rest2.start;
										addedItems.Add(rest2);
									}
								}
								else
								{
									// The original lies inside the highlight: the whole original
									// takes the highlight background. Continuing the example,
									// [4,6) is recolored and highlight [6,10) is kept.
									org.eclipse.swt.custom.StyleRange styleToAdd = (org.eclipse.swt.custom.StyleRange) curOrgStyle.clone();
									styleToAdd.background = curHightStyle.background;
									addedItems.Add(styleToAdd);
									org.eclipse.swt.custom.StyleRange styleToAdd2 = (org.eclipse.swt.custom.StyleRange) curHightStyle.clone();
									styleToAdd2.start = curOrgStyle.start + curOrgStyle.length;
									styleToAdd2.length = curHightStyle.start + curHightStyle.length - styleToAdd2.start;
									addedStyles.Add(styleToAdd2);
								}
							}
						}
						// An empty addedItems means this pair does not overlap, so both lists stay
						// untouched.
						if (addedItems.Count != 0)
						{
							// Both source ranges are replaced by their pieces. The new original
							// pieces go to the end of orgStyles and will be checked again on the
							// next pass.
							orgStyles.Remove(curOrgStyle);
							orgStyles.AddRange(addedItems);
							hightStyles.Remove(curHightStyle);
							if (addedStyles.Count != 0)
							{
								hightStyles.AddRange(addedStyles);
							}
							changeMade = true;
							// Leaving both enumerators right after the lists change avoids using
							// an ArrayList enumerator after its list was modified, which would
							// throw; the outer loop then starts a fresh scan.
							break;
						}
					}
					if (changeMade)
					{
						break;
					}
				}

				if (!changeMade)
				{
					break;
				}
				changeMade = false;
			}
			// Originals come first, then the leftover highlight pieces. Collections.sort is
			// stable, so for equal start offsets an original range stays ahead of a highlight
			// range.
			java.util.ArrayList s = new java.util.ArrayList();
			s.addAll(java.util.Arrays.asList(orgStyles.ToArray()));
			s.addAll(java.util.Arrays.asList(hightStyles.ToArray()));
			StyleStartComparator local = new StyleStartComparator();
			Collections.sort(s, local);
			return (org.eclipse.swt.custom.StyleRange[]) s.toArray(new org.eclipse.swt.custom.StyleRange[0]);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{ 159, 95, 66, 103, 104, 104
			})]
		private static org.eclipse.swt.custom.StyleRange getHighlightStyle(int startOffset, int length)
		{
			// The HighLightStyle type marks the range so removeHighlightStyles can recognize and
			// drop it on later events; its constructor sets the background color.
			HighLightStyle hightlightStyle = new HighLightStyle();
			hightlightStyle.start = startOffset;
			hightlightStyle.length = length;
			return hightlightStyle;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(19)]
		public HighlightListener()
		{
		}
		[LineNumberTable(new byte[]
			{
				159, 105, 98, 104
			})]
		public virtual void  setHighlightedString(System.String highlightedString)
		{
			// Only stores the value; highlighting changes the next time lineGetStyle runs for a
			// line.
			this._highlightedString = highlightedString;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{ 159, 104, 130, 103, 104, 108, 130, 105,
					115
			})]
		public virtual void  lineGetStyle(org.eclipse.swt.custom.LineStyleEvent event_Renamed)
		{
			// Stale highlights are removed before the empty check, so clearing the string also
			// clears the highlights on restyled lines.
			removeHighlightStyles(event_Renamed);
			// Read once into a local so the whole event uses a single value.
			System.String currentHighlightedString = this._highlightedString;
			if (currentHighlightedString == null || currentHighlightedString.Length == 0)
			{
				return ;
			}
			org.eclipse.swt.custom.StyleRange[] highlightStyles = createHighlightStyles(event_Renamed, currentHighlightedString);
			// event.styles here is the already filtered array, so merging never sees the highlight
			// ranges from earlier events.
			event_Renamed.styles = mergeAndSortStyles(event_Renamed.styles, highlightStyles);
		}

        [System.Runtime.CompilerServices.SpecialName]
        [InnerClass(null, default(Modifiers))]
        [JavaAttribute("Ljava/lang/Object;Ljava/util/Comparator<Lorg/eclipse/swt/custom/StyleRange;>;")]
        [EnclosingMethod(null, "mergeAndSortStyles", "([Lorg.eclipse.swt.custom.StyleRange;[Lorg.eclipse.swt.custom.StyleRange;)[Lorg.eclipse.swt.custom.StyleRange;")]
        internal class StyleStartComparator : java.lang.Object, java.util.Comparator
        {
            /// <summary>
            /// Orders ranges by ascending start offset only; length and other attributes do not
            /// affect the order.
            /// </summary>
            [LineNumberTable((ushort)140)]
            public virtual int compare(org.eclipse.swt.custom.StyleRange o1, org.eclipse.swt.custom.StyleRange o2)
            {
                return o1.start - o2.start;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 108, 162, 233, 159, 118 })]
            internal StyleStartComparator()
            {
            }

            /// <summary>
            /// Untyped overload used through the java.util.Comparator interface; it casts both
            /// arguments and calls the typed compare, so a non-StyleRange argument throws
            /// InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable((ushort)1)]
            public virtual int compare(object obj1, object obj2)
            {
                return this.compare((org.eclipse.swt.custom.StyleRange)obj1, (org.eclipse.swt.custom.StyleRange)obj2);
            }

            /// <summary>
            /// These members forward to java.util.Comparator's shared implementations with this
            /// comparator as the receiver.
            /// </summary>
            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.Comparator a) { return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a); }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator reversed() { return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47(this); }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b) { return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a, b); }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.function.Function a) { return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a); }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a) { return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, a); }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a) { return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, a); }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) { return global::java.util.Comparator.__nf585929e0bbd59de4c59f838(this, a); }

            /// <summary>
            /// Equality is delegated to java.lang.Object's equals.
            /// </summary>
            bool java.util.Comparator.equals(object a) { return global::java.lang.Object.instancehelper_equals(this, a); }
        }

        [InnerClass((String)null, Modifiers.Private | Modifiers.Static)]
        internal class HighLightStyle : StyleRange
        {
            /// <summary>
            /// Marker subclass of StyleRange whose only addition is setting the background to the
            /// color from JUIUtil.getHighlightColor.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable((ushort)196)]
            internal HighLightStyle()
            {
                this.background = JUIUtil.getHighlightColor();
            }
        }
	}
}
