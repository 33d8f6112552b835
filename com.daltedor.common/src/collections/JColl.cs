/*
 * Static helpers for null checks, filtering, copying, comparing and sorting of Java-style
 * collections and object arrays running on .NET. The collect overloads each narrow down to the
 * four-argument forms, which test each item with the optional predicate and add the transformed
 * item to a caller-supplied output collection. Array helpers build new arrays through copyOf,
 * which reads the runtime element type, so a typed array stays typed after filtering, growing or
 * truncating. The intersection method counts each element of both inputs with getCardinalityMap
 * before merging the counts. Sorting goes through nested comparators that order elements by their
 * text or by a content type's name.
 */
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

using com.daltedor.contentlibrary;
namespace com.daltedor.common.collections
{
public partial class JColl : Object
{
	/// <summary>
	/// Returns true for a null array as well as a zero-length one, so callers can skip a separate
	/// null check.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool isNullOrEmpty(object[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}


	/// <summary>
	/// The exact negation of isNullOrEmpty(object[]): true only for a non-null array holding at
	/// least one slot, even if that slot is null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool hasElements(object[] arr)
	{
		if (arr != null && arr.Length > 0) return true;
		return false;
	}


	/// <summary>
	/// Keys each item with getKey and puts it into the given map, which is also returned. Items
	/// that map to the same key overwrite one another, so the last one in array order wins. The
	/// items array must not be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static Map addAll(Map map, object[] items, Transformer getKey)
	{
		for (int i = 0; i < items.Length; i++)
		{
			object objItem = items[i];
			map.put(getKey.transform(objItem), objItem);
		}
		return map;
	}


	/**
	 * Filters the collection by removing any elements that do not match the
	 * predicate.
	 * <p>
	 * If the input collection or predicate is null, there is no change made.
	 * <p>
	 * This method uses the {@link Iterable#iterator() iterator()} of the
	 * collection (where supported) to edit and change the collection. In
	 * decorated collections this will edit the <b>underlying</b> collection, and
	 * thus all decorators, in addition to being edited by method, will have the
	 * specified predicate applied. So use in a decorated collection that has a
	 * fixed length such as {@link FixedSizeList} will fail.
	 * <p>
	 * A {@code typical} use-case for this method is to perform an operation
	 * which modifies objects within the collection as well as removing some of
	 * them. This removal based on the state <b>after</b> the modification is
	 * what distinguishes the method from, say, {@link #select(Iterable, Predicate)}, which
	 * bases its selection on the state <b>before</b> any modification.
	 *
	 * @param <E>
	 *            the element type held in the input collection
	 * @param iterable
	 *            the collection to get the input from, may be null
	 * @param predicate
	 *            the predicate to use as a filter, may be null
	 */
	[MethodImpl(MethodImplOptions.NoInlining)] public static void filter(Iterable iterable, Predicate predicate)
	{
		if (iterable != null && predicate != null)
		{
			Iterator it = iterable.iterator();
			while (it.hasNext())
			{
				if (!predicate.evaluate(it.next()))
				{
					// Removing through the iterator keeps the loop valid; removing through the
					// collection itself during iteration would break the iterator for standard
					// Java collections.
					it.remove();
				}
			}
		}
	}


	/// <summary>
	/// Produces a multiset intersection: each distinct element appears min(count in a, count in b)
	/// times. For a = [x, x, y] and b = [x, y, y, z] the counts give x 1, y 1, z 0, so the result
	/// holds one x and one y. Result order follows HashSet iteration, not input order.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static Collection intersection(Collection a, Collection b)
	{
		ArrayList list = new ArrayList();

		// Hash the cardinality of the elements in the two collections
		Map aCardinalityMap = getCardinalityMap(a);
		Map bCardinalityMap = getCardinalityMap(b);

		// The union of both inputs as a set gives each distinct element exactly once, so each is
		// visited a single time in the loop below.
		HashSet set = new HashSet(a);
		set.addAll(b);

		for (Iterator ite = set.iterator(); ite.hasNext();)
		{
			object obj = ite.next();
			// An element missing from one side has frequency 0 there, so the inner loop adds
			// nothing for it.
			for (int i = 0, lim = java.lang.Math.min(getFreq(obj, aCardinalityMap),
			        getFreq(obj, bCardinalityMap)); i < lim; i++)
			{
				list.add(obj);
			}
		}

		return list;
	}

	/// <summary>
	/// Select last value or default value if array is empty or null
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object lastOrDefault(object[] objects, object defaultObj)
	{
		// A null or empty array yields defaultObj. A trailing null element is returned as null,
		// not replaced by the default.
		if (isNullOrEmpty(objects))
		{
			return defaultObj;
		}
		return objects[objects.Length - 1];
	}


	/// <summary>
	/// Keeps only the elements the predicate accepts. When nothing is removed, the same array
	/// instance is returned rather than a copy. A null predicate keeps everything, because collect
	/// then adds every item.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] filter(object[] array, Predicate filter)
	{
		if (array == null)
		{
			return null;
		}
		List results = collect(array, filter);
		if (results.size() != array.Length)
		{
			// copyOf supplies a target of the input's runtime element type and the exact result
			// size, so toArray fills it in place and the returned array keeps the input's typing.
			return (object[])results.toArray(copyOf(array, results.size()));
		}
		return array;
	}

	/// <summary>
	/// A null input produces an empty list; the capacity of 1 only keeps the ArrayList constructor
	/// valid in that case.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(object[] input, Predicate predicate)
	{
		int pre = input == null ? 1 : input.Length;
		return (List)collect(input, new Transformer.Id(), new ArrayList(pre), predicate);
	}

	/// <summary>
	/// Builds a new array of the same runtime element type and copies min(old, new) slots. Growing
	/// [a, b, c] to 5 gives [a, b, c, null, null]; shrinking to 2 gives [a, b]. The array must not
	/// be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] copyOf(object[] array, int newLength)
	{
		System.Type arrayType = array.GetType();
		System.Type componentType = arrayType.GetElementType();
		object[] output = (object[])System.Array.CreateInstance(componentType, newLength);
		java.lang.System.arraycopy(array, 0, output, 0, java.lang.Math.min(array.Length, newLength));
		return output;
	}

	/// <summary>
	/// Copies length slots starting at startInd into a new array of the same element type; startInd
	/// + length must not exceed the source length, or arraycopy throws.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] copyOfRange(object[] array, int startInd, int length)
	{
		System.Type arrayType = array.GetType();
		System.Type componentType = arrayType.GetElementType();
		object[] output = (object[])System.Array.CreateInstance(componentType, length);
		java.lang.System.arraycopy(array, startInd, output, 0, length);
		return output;
	}

	/// <summary>
	/// Presizes the result to the collection's size when the input is a Collection, otherwise to 1,
	/// and passes every item through the transformer.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(Iterable input, Transformer transofrm)
	{
		int pre = input is Collection ? ((Collection)input).size() : 1;
		return (List)collect(input, transofrm, new ArrayList(pre));
	}

	/// <summary>
	/// Appends elems after the contents of array, keeping array's element type: [a, b] plus c gives
	/// [a, b, c]. Neither argument may be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] addAll(object[] array, params object[] elems)
	{
		object[] output = copyOf(array, array.Length+ elems.Length);
		java.lang.System.arraycopy(elems, 0, output, array.Length, elems.Length);
		return output;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(object[] input, Transformer transofrm)
	{
		return collect(input, transofrm, (Predicate)null);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static Collection collect(Iterable input, Transformer transofrm, Collection output)
	{
		return collect(input, transofrm, output, (Predicate)null);
	}

	/// <summary>
	/// The core array form of collect: items that pass the predicate, or every item when the
	/// predicate is null, are transformed and added to output in array order. A null input leaves
	/// output unchanged and it is still returned.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static Collection collect(object[] input, Transformer transofrm, Collection output, Predicate predicate)
	{
		if (input != null)
		{
			for (int i = 0; i < input.Length; i++)
			{
				object objItem = input[i];
				if (predicate == null || predicate.evaluate(objItem))
				{
					output.add(transofrm.transform(objItem));
				}
			}
		}
		return output;
	}

	/// <summary>
	/// Sizes the list from input.Length, so unlike the three-argument object[] collect above, this
	/// one needs a non-null input.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(object[] input, Transformer transofrm, Predicate predicate)
	{
		return (List)collect(input, transofrm, new ArrayList(input.Length), predicate);
	}

	/// <summary>
	/// Asks a fresh iterator whether a first element exists, so it works for any Iterable, not only
	/// sized collections.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool hasElements(Iterable coll)
	{
		if (coll != null && coll.iterator().hasNext()) return true;
		return false;
	}

	/// <summary>
	/// True only for a non-null collection and 0 &lt;= ind &lt; size. For a size-3 collection,
	/// indexes 0, 1 and 2 pass; -1 and 3 fail.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool isInRange(Collection coll, int ind)
	{
		if (coll != null && ind >= 0 && ind < coll.size()) return true;
		return false;
	}

	/// <summary>
	/// The overloads below repeat the same bounds test for each array type: a null array is never
	/// in range.
	/// </summary>
	public static bool isInRange(object[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(byte[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(char[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(short[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(int[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(long[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(float[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}

	public static bool isInRange(double[] arr, int ind)
	{
		if (arr != null && ind >= 0 && ind < arr.Length) return true;
		return false;
	}


	/// <summary>
	/// Two nulls are equal, and one null against a non-null is not. Otherwise elements are paired
	/// in iteration order and compared with JTextUtil.notEquals, and both sequences must have the
	/// same length.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool equalsWithOrder(Iterable coll1, Iterable coll2)
	{
		if (coll1 == null || coll2 == null)
		{
			if (coll1 == coll2) return true;
			return false;
		}

		Iterator ite1 = coll1.iterator();
		Iterator ite2 = coll2.iterator();
		while (ite1.hasNext() && ite2.hasNext())
		{
			if (JTextUtil.notEquals(ite1.next(), ite2.next()))
			{
				return false;
			}
		}
		// After the loop at least one iterator is exhausted; the sequences match only if both are,
		// so [a, b] against [a, b, c] returns false here.
		if (ite1.hasNext() == ite2.hasNext()) return true; 	//equal if both don't have next

		return false;
	}

	/**
	 * Selects all elements from input collection which match the given predicate
	 * into an output collection.
	 * <p>
	 * If the input collection or predicate is null, there is no change to the
	 * output collection.
	 *
	 * @param <E>
	 *            the type of object the {@link Iterable} contains
	 * @param inputCollection the collection to get the input from, may not be null
	 * @param predicate the predicate to use, may be null
	 * @param outputCollection the collection to output into, may not be null
	 */
	[MethodImpl(MethodImplOptions.NoInlining)] public static Collection select(Iterable inputCollection, Predicate predicate, Collection outputCollection)
	{
		// A null predicate adds nothing, so outputCollection is returned unchanged. A null
		// outputCollection only fails once a match has to be added.
		if (inputCollection != null && predicate != null)
		{
			Iterator iterator = inputCollection.iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (predicate.evaluate(item))
				{
					outputCollection.add(item);
				}
			}
		}
		return outputCollection;
	}

	/**
	 * Selects all elements from inputCollection which match the given predicate into an output List.
	 * <p>
	 * If the input collection or predicate is null, there is no change to the collection
	 *
	 * @param <E>  the type of object the {@link Collection} contains
	 * @param inputCollection
	 *            the collection to get the input from, may not be null
	 * @param predicate
	 *            the predicate to use, may be null
	 * @return the elements matched by the predicate
	 */
	[MethodImpl(MethodImplOptions.NoInlining)] public static List select(Collection inputCollection, Predicate predicate)
	{
		// Calls size on the input to presize the list, so a null input throws here even though the
		// three-argument select accepts it.
		return (List)select(inputCollection, predicate, new ArrayList(inputCollection.size()));
	}


	/** 
	   * 
	   * @param <E>
	   * @param iterable
	   * @return a cardinality map of type <Item, count>.
	   */
	[MethodImpl(MethodImplOptions.NoInlining)] public static Map getCardinalityMap(Iterable iterable)
	{
		// Counts occurrences by equals and hash: [a, b, a] gives {a=2, b=1}. The iterable must not
		// be null.
		Map count = new HashMap();

		Iterator it = iterable.iterator();
		while (it.hasNext())
		{
			object obj = it.next();
			Integer c = (Integer)count.get(obj);
			if (c == null)
			{
				// The first sighting stores the shared cached INTEGER_ONE; later sightings replace
				// it with a new boxed count.
				count.put(obj, INTEGER_ONE);
			}
			else
			{
				count.put(obj, Integer.valueOf(c.intValue() + 1));
			}
		}
		return count;
	}

	/// <summary>
	/// An element missing from the map counts as 0, which lets intersection treat absent elements
	/// uniformly.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] private static int getFreq(object obj, Map freqMap)
	{
		Integer count = (Integer)freqMap.get(obj);
		if (count != null)
		{
			return count.intValue();
		}
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static MultiMap split(object[] items, bool assertNulls, Transformer getKey)
	{
		// Wraps the array as a fixed-size list view and forwards to the Iterable form of split
		// with the given assertNulls flag.
		return split((Iterable)java.util.Arrays.asList(items), assertNulls, getKey);
	}


	/// <summary>
	/// Throws IllegalArgumentException carrying msg when doAssert is true, and does nothing
	/// otherwise.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] private static void assertArgument(bool doAssert, string msg)
	{
		if (doAssert)
		{
			throw new java.lang.IllegalArgumentException(msg);
		}
	}

	/// <summary>
	/// Select first value or default value if array is empty or null
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object firstOrDefault(object[] objects, object defaultObj)
	{
		// An empty or null array yields defaultObj. A null first element is returned as null, not
		// replaced by the default.
		if (isNullOrEmpty(objects))
		{
			return defaultObj;
		}
		return objects[0];
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static bool isNullOrEmpty(Collection coll)
	{
		if (coll != null && coll.size() > 0) return false;
		return true;
	}


	/// <summary>
	/// Returns the larger argument, skipping nulls. max(3, 5) compares to -1 and returns 5.
	/// max(null, 5) leaves val at 0, and since val1 is null it returns 5. Equal values return val1,
	/// and two nulls return null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static System.IComparable max(System.IComparable val1, System.IComparable val2) {
		int val = (val1 != null && val2 != null) ? java.lang.Comparable.__Helper.compareTo(val1, val2) : 0;
		return (val > 0 || val2 == null) ? val1 : ((val < 0 || val1 == null) ? val2 : val1);
	}

	/// <summary>
	/// Mirror of max: min(3, 5) returns 3, min(3, null) returns 3, ties return val1, two nulls
	/// return null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static System.IComparable min(System.IComparable val1, System.IComparable val2) {
		int val = (val1 != null && val2 != null) ? java.lang.Comparable.__Helper.compareTo(val1, val2) : 0;
		return (val < 0 || val2 == null) ? val1 : ((val > 0 || val1 == null) ? val2 : val1);
	}

	/// <summary>
	/// Boxed 1 built once in the static constructor and reused as the first count in
	/// getCardinalityMap.
	/// </summary>
	private static java.lang.Integer INTEGER_ONE;
	static JColl()
	{
		INTEGER_ONE = java.lang.Integer.valueOf(1);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public JColl():base()
	{
	}

	/// <summary>
	/// Returns a new array without the elements JPred.notNull() rejects, or the same array when
	/// none are rejected. The element type is kept.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] removeNulls(params object[] array)
	{
		return filter(array, JPred.notNull());
	}

	/// <summary>
	/// Edits the list in place through its iterator and returns the same list. NotEmptyPredicate
	/// casts each element to string, so every element must be a string or null. A fixed-size list
	/// cannot shrink this way.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List removeNullOrEmpty(List c)
	{
		filter((Iterable)c, new JColl.NotEmptyPredicate());
		return c;
	}

	/// <summary>
	/// Edits the given list in place and returns it, so callers see the removal through their own
	/// reference.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List removeNulls(List c)
	{
		filter((Iterable)c, JPred.notNull());
		return c;
	}

	/// <summary>
	/// A null list yields emptyArray itself. Otherwise toArray uses emptyArray's element type for
	/// the result.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] toArray(List list, object[] emptyArray)
	{
		return list == null ? emptyArray : (object[])list.toArray(emptyArray);
	}

	/// <summary>
	/// Copies from startInd through the end, so startInd equal to the length gives an empty array
	/// of the same element type.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] copyOfRange(object[] array, int startInd)
	{
		return copyOfRange(array, startInd, array.Length - startInd);
	}

	/// <summary>
	/// Stops at the first match. A null iterable or predicate gives false.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool isAny(Iterable inputIterable, Predicate predicate)
	{
		if (inputIterable != null && predicate != null)
		{
			Iterator iterator = inputIterable.iterator();
			while (iterator.hasNext())
			{
				if (predicate.evaluate(iterator.next()))
				{
					return true;
				}
			}
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static bool isAny(object[] inputIterable, Predicate predicate)
	{
		if (inputIterable != null && predicate != null)
		{
			for (int i = 0; i < inputIterable.Length; i++)
			{
				object item = inputIterable[i];
				if (predicate.evaluate(item))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Vacuously true for a null or empty array and also for a null predicate, so a false result
	/// only ever comes from a rejected element.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool areAll(object[] inputIterable, Predicate predicate)
	{
		if (inputIterable != null && predicate != null)
		{
			for (int i = 0; i < inputIterable.Length; i++)
			{
				object item = inputIterable[i];
				if (!predicate.evaluate(item))
				{
					return false;
				}
			}
		}
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static Collection addAll(Collection cnt, Iterable items)
	{
		return addAll(cnt, items, new Transformer.Id());
	}

	/// <summary>
	/// Adds items in array order to cnt and returns cnt. A null items array leaves cnt unchanged.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static Collection addAll(Collection cnt, params object[] items)
	{
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				object item = items[i];
				cnt.add(item);
			}
		}
		return cnt;
	}

	/// <summary>
	/// Keeps at most size elements. The shortened case returns a subList view backed by input, so
	/// later changes to input affect it. A short enough list is returned as is.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List retain(List input, int size)
	{
		return input.size() > size
		            ? input.subList(0, size)
		            : input;
	}

	/// <summary>
	/// A longer array is truncated into a new typed copy; a short enough one is returned as the
	/// same instance.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] retain(object[] input, int size)
	{
		return input.Length > size
		            ? copyOf(input, size)
		            : input;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(Iterable input)
	{
		return collect(input, new Transformer.Id());
	}

	/// <summary>
	/// Concatenates the arrays in argument order into one new ArrayList, so [a] and [b, c] give [a,
	/// b, c].
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static List mergeArrays(params object[][] arrays)
	{
		List result = new ArrayList();
		for (int i = 0; i < arrays.Length; ++i)
		{
			result.addAll(java.util.Arrays.asList(arrays[i]));
		}
		return result;
	}

	/// <summary>
	/// Returns the params array the compiler builds from the arguments, giving an inline way to
	/// create an object array.
	/// </summary>
	public static object[] capture(params object[] elems)
	{
		return elems;
	}

	/// <summary>
	/// Prepends elems: insertAll([c], a, b) gives [a, b, c]. The result takes its element type from
	/// elems, because elems is passed to addAll as the base array.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] insertAll(object[] array, params object[] elems)
	{
		return addAll(elems, array);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(params object[] input)
	{
		return collect(input, new Transformer.Id());
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(Iterable input, Predicate predicate)
	{
		int pre = input is Collection ? ((Collection)input).size() : 1;
		return (List)collect(input, new Transformer.Id(), new ArrayList(pre), predicate);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static List collect(Iterable input, Transformer transofrm, Predicate predicate)
	{
		int pre = input is Collection ? ((Collection)input).size() : 1;
		return (List)collect(input, transofrm, new ArrayList(pre), predicate);
	}

	/// <summary>
	/// Builds a HashSet from each list, so order and duplicate counts no longer matter, then
	/// compares the two sets with Equals. Both lists must be non-null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool listEqualsNoOrder(List l1, List l2)
	{
		HashSet h1 = new HashSet(l1);
		HashSet h2 = new HashSet(l2);
		return h1.Equals(h2);
	}

	/// <summary>
	/// Clone keeps the runtime element type and length; each slot is then overwritten from the
	/// mirrored position, so [a, b, c] becomes [c, b, a]. The input array is left unchanged.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] reverse(object[] array)
	{
		object[] newArr = (object[])array.Clone();
		for (int i = 0; i < array.Length; ++i)
		{
			newArr[newArr.Length - i - 1] = array[i];
		}
		return newArr;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]public static bool isNullOrEmpty(Iterable coll)
	{
		return hasElements(coll) ? false : true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]public static bool hasSingleElement(Collection coll)
	{
		if (coll != null && coll.size() == 1) return true;
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]public static bool hasElements(Collection coll)
	{
		if (coll != null && coll.size() > 0) return true;
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]public static bool hasElements(Map map)
	{
		if (map != null && map.size() > 0) return true;
		return false;
	}

	/// <summary>
	/// Returns the sole element of a one-element collection, otherwise null. A null result cannot
	/// tell a single null element apart from the wrong size.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object getSingleElement(Collection coll)
	{
		if (coll != null && coll.size() == 1)
		{
			return coll.iterator().next();
		}
		return null;
	}

	public static object getSingleElement(object[] array)
	{
		if (array != null && array.Length == 1)
		{
			return array[0];
		}
		return null;
	}

	public static bool hasSingleElement(object[] arr)
	{
		if (arr != null && arr.Length == 1) return true;
		return false;
	}

	public static bool isNullOrEmpty(byte[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	public static bool isNullOrEmpty(char[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	public static bool isNullOrEmpty(short[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	public static bool isNullOrEmpty(int[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	public static bool isNullOrEmpty(long[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	public static bool isNullOrEmpty(float[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	public static bool isNullOrEmpty(double[] arr)
	{
		if (arr != null && arr.Length > 0) return false;
		return true;
	}

	/// <summary>
	/// The negation of isInRange, so a null collection counts as out of range for every index.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool isOutOfRange(Collection coll, int ind)
	{
		return isInRange(coll, ind) ? false : true;
	}

	public static bool isOutOfRange(object[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(byte[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(char[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(short[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(int[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(long[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(float[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}

	public static bool isOutOfRange(double[] arr, int ind)
	{
		return isInRange(arr, ind) ? false : true;
	}


	/// <summary>
	/// True for the same reference, including two nulls. Otherwise the sizes must match and every
	/// element of coll1 must satisfy ContainedByRefPredicate against coll2. Only coll1's elements
	/// are looked up, one scan of coll2 each, and duplicate counts are not compared.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool referencesEqUnique(Collection coll1, Collection coll2)
	{
		if (coll1 == coll2)
		{
			return true;
		}
		if ((coll1 == null) || (coll2 == null) || (coll1.size() != coll2.size()))
		{
			return false;
		}
		return areAll((Iterable)coll1, new JColl.ContainedByRefPredicate(coll2));
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static bool equalsWithOrder(object[] arr1, object[] arr2)
	{
		if (arr1 == null || arr2 == null)
		{
			if (arr1 == arr2) return true;
			return false;
		}

		// Both arrays are non-null here, so they are wrapped as list views and compared pairwise
		// by the Iterable form.
		return equalsWithOrder((Iterable)java.util.Arrays.asList(arr1), (Iterable)java.util.Arrays.asList(arr2));
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static List select(object[] inputCollection, Predicate predicate)
	{
		return select((Collection)java.util.Arrays.asList(inputCollection), predicate);
	}

	/// <summary>
	/// Matches through item.Equals when item is non-null; the == test lets a null item match a null
	/// element. The input array must not be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static bool contains(object[] input, object item)
	{
		for (int i = 0; i < input.Length; i++)
		{
			object element = input[i];
			if (item != null && item.Equals(element) || item == element)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first index whose element JTextUtil.nullEquals pairs with elem, or -1 for no
	/// match and for a null array.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static int indexOf(object[] array, object elem)
	{
		if (array == null)
		{
			return -1;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (JTextUtil.nullEquals(elem, array[i]))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the first index the predicate accepts, or -1. With a non-null array the predicate
	/// must not be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static int indexOf(object[] array, Predicate pred)
	{
		if (array == null)
		{
			return -1;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (pred.evaluate(array[i]))
			{
				return i;
			}
		}
		return -1;
	}

	/** 
	   * 
	   * @param <E>
	   * @param iterable
	   * @param predicate
	   * @return the first value in iterable that matchs the predicate, if no one (including null) return null.
	   */
	[MethodImpl(MethodImplOptions.NoInlining)] public static object find(Iterable iterable, Predicate predicate)
	{
		// Returns null both when nothing matches and when the matching element is itself null, so
		// callers cannot tell these apart.
		if (iterable != null && predicate != null)
		{
			Iterator iterator = iterable.iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (predicate.evaluate(item))
				{
					return item;
				}
			}
		}
		return null;
	}

	/** 
	   * 
	   * @param <E>
	   * @param array
	   * @param predicate
	   * @return the first value in iterable that matchs the predicate, if no one (including null) return null.
	   */
	[MethodImpl(MethodImplOptions.NoInlining)] public static object find(object[] array, Predicate predicate)
	{
		// Same search as the Iterable overload, indexing the array directly; the same null
		// ambiguity applies to the result.
		if (array != null && predicate != null)
		{
			object[] items = array;
			for (int i = 0; i < items.Length; i++)
			{
				object item = items[i];
				if (predicate.evaluate(item))
				{
					return item;
				}
			}
		}
		return null;
	}

	/**
	 * Counts the number of elements in the input collection that match the
	 * predicate.
	 * <p>
	 * A {@code null} collection or predicate matches no elements.
	 *
	 * @param <E>
	 *            the type of object the {@link Iterable} contains
	 * @param iterable
	 *            the collection to get the input from, may be null
	 * @param predicate
	 *            the predicate to use, may be null
	 * @return the number of matches for the predicate in the collection
	 */
	[MethodImpl(MethodImplOptions.NoInlining)] public static int countMatches(Iterable inputIterable, Predicate predicate)
	{
		// A null iterable or predicate gives 0 without iterating.
		int count = 0;
		if (inputIterable != null && predicate != null)
		{
			Iterator iterator = inputIterable.iterator();
			while (iterator.hasNext())
			{
				if (predicate.evaluate(iterator.next()))
				{
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Forwards with assertNulls set to true.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static MultiMap split(object[] items, Transformer getKey)
	{
		return split(items, true, getKey);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static MultiMap split(Iterable items, Transformer getKey)
	{
		return split(items, true, getKey);
	}

	/// <summary>
	/// Select first value or default value if array is empty or null
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object firstOrDefault(object[] objects)
	{
		return firstOrDefault(objects, (object)null);
	}

	/// <summary>
	/// Select first value or default value if array is empty or null
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object firstOrDefault(Collection objects)
	{
		return firstOrDefault(objects, (object)null);
	}

	/// <summary>
	/// Select last value or default value if array is empty or null
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object lastOrDefault(List objects, object defaultObj)
	{
		// An empty or null list yields defaultObj. Otherwise the element at size - 1 is returned,
		// even when it is null.
		if (isNullOrEmpty((Collection)objects))
		{
			return defaultObj;
		}
		return objects.get(objects.size() - 1);
	}

	/// <summary>
	/// Folds the pairwise max over the collection starting from null, so null elements are skipped
	/// and an empty or all-null collection gives null. Every element must implement IComparable.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static System.IComparable max(Collection values)
	{
		System.IComparable maximum = null;
		Iterator it = values.iterator();
		while (it.hasNext())
		{
			System.IComparable t = (System.IComparable)it.next();
			maximum = JColl.max(maximum, t);
		}
		return maximum;
	}

	/// <summary>
	/// Same null-skipping fold over an array; the array itself must not be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static System.IComparable max(System.IComparable[] values)
	{
		System.IComparable maximum = null;
		for (int i = 0; i < values.Length; i++)
		{
			System.IComparable val = values[i];
			maximum = JColl.max(maximum, val);
		}
		return maximum;
	}

	/// <summary>
	/// Folds the pairwise min, so nulls are ignored and an empty collection yields null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static System.IComparable min(Collection values)
	{
		System.IComparable minimum = null;
		Iterator it = values.iterator();
		while (it.hasNext())
		{
			System.IComparable t = (System.IComparable)it.next();
			minimum = JColl.min(minimum, t);
		}
		return minimum;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static System.IComparable min(System.IComparable[] values)
	{
		System.IComparable minimum = null;
		for (int i = 0; i < values.Length; i++)
		{
			System.IComparable val = values[i];
			minimum = JColl.min(minimum, val);
		}
		return minimum;
	}

	/// <summary>
	/// Accepts strings that JTextUtil.notEmpty passes; the object overload casts first, so a
	/// non-string element throws.
	/// </summary>
	internal class NotEmptyPredicate : java.lang.Object, Predicate
	{
		[MethodImpl(MethodImplOptions.NoInlining)] internal NotEmptyPredicate() : base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public virtual bool evaluate(string item)
		{
			return JTextUtil.notEmpty(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public virtual bool evaluate(object obj)
		{
			return evaluate((string)obj);
		}
	}

	internal class ContainedByRefPredicate : java.lang.Object, Predicate
	{
		/// <summary>
		/// Holds the other collection by reference, so later changes to it affect later
		/// evaluations.
		/// </summary>
		private Collection otherCollection;

		[MethodImpl(MethodImplOptions.NoInlining)] internal ContainedByRefPredicate(Collection collection) : base()
		{
			otherCollection = collection;
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public virtual bool evaluate(object item)
		{
			// Scans the whole other collection for each evaluated item and stops at the first
			// match.
			return JColl.isAny((Iterable)otherCollection, JPred.itemEqualsByRef(item));
		}
	}

	internal class ArrayToStringComparator : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object t1, object t2)
		{
			// A null sorts before any non-null element, and two nulls compare as equal. Non-null elements are
			// ordered by their ToString text through Utils.compareStrings.
			if (t1 == null || t2 == null) return t1 == null ? (t2 == null ? 0 : -1) : 1;
			return com.daltedor.utils.Utils.compareStrings(t1.ToString(), t2.ToString(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] internal ArrayToStringComparator() : base()
		{
		}
		/// <summary>
		/// These members forward the Comparator default methods to their shared implementations, so
		/// the nested comparator can be reversed or chained like any Java comparator.
		/// </summary>
		public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__DefaultMethods.reversed(this);
		public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
		public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
		public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static void sort(object[] array)
	{
		// Sorts the array in place by the elements' ToString text, with nulls first.
		java.util.Arrays.sort(array, new JColl.ArrayToStringComparator());
	}

	internal class ListToStringComparator : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object t1, object t2)
		{
			// Same rule as ArrayToStringComparator: nulls first, two nulls equal, otherwise
			// ToString text compared with compareStrings.
			if (t1 == null || t2 == null) return t1 == null ? (t2 == null ? 0 : -1) : 1;
			return com.daltedor.utils.Utils.compareStrings(t1.ToString(), t2.ToString(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] internal ListToStringComparator() : base()
		{
		}
		public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__DefaultMethods.reversed(this);
		public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
		public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
		public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static void sort(List list)
	{
		// Sorts the list in place by element text, with nulls first.
		java.util.Collections.sort(list, new JColl.ListToStringComparator());
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static void sort(List list, java.util.Comparator comparator)
	{
		// Sorts in place with the caller's comparator.
		java.util.Collections.sort(list, comparator);
	}

	internal class ContentTypeNameComparator : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual int compare(ContentType t1, ContentType t2)
		{
			// Content types are ordered by getName. A null sorts before any non-null element. The
			// object overload requires ContentType elements.
			if (t1 == null || t2 == null) return t1 == null ? (t2 == null ? 0 : -1) : 1;
			return com.daltedor.utils.Utils.compareStrings(t1.getName(), t2.getName(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public virtual int compare(object obj1, object obj2)
		{
			return compare((ContentType)obj1, (ContentType)obj2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] internal ContentTypeNameComparator() : base()
		{
		}
		public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__DefaultMethods.reversed(this);
		public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
		public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
		public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
	}

	[MethodImpl(MethodImplOptions.NoInlining)] public static void sort(ContentType[] array)
	{
		// The cast relies on array covariance, so the sort reorders the caller's ContentType array
		// in place by name.
		java.util.Arrays.sort((object[])array, new JColl.ContentTypeNameComparator());
	}

	/// <summary>
	/// Arrays.copyOf keeps the runtime type of first, then second is copied after it: [a] and [b,
	/// c] give [a, b, c]. Both arrays must be non-null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)] public static object[] concat(object[] first, object[] second)
	{
		object[] result = java.util.Arrays.copyOf(first, first.Length + second.Length);
		java.lang.System.arraycopy(second, 0, result, first.Length, second.Length);
		return result;
	}
}
}
