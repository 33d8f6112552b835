/*
 * Builds display labels for taxonomy terms offered as suggestions, and supplies placeholder terms
 * for typed text that has no real term behind it. The labelling overload that takes user input
 * starts from the plain label and adds, in parentheses, synonyms whose start matches the typed
 * text, within a character budget. It can also append the term's place in brackets. Placeholders
 * are DummyTerm instances that carry only a label and a null id, which is exactly what isDummy
 * tests. Subclasses supply initialization and the starting-with and matching lookups, while the
 * object-typed overloads cast to ITerm and forward to the typed ones.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Object;Lcom/daltedor/sharepoint/sidebar/toolkit/ISuggestedLabelsProvider<Lcom/daltedor/contentlibrary/metadata/ITerm;>;")]
	public abstract class BaseTermLabelProvider : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider
	{
		/// <summary>
		/// Separator for term paths, ':' by default; the _pathSeparator property reads the same
		/// field.
		/// </summary>
		internal global::System.String pathSeparator;
		
		/// <summary>
		/// Character budget shared by all synonyms added to one label, 45 by default; once a
		/// synonym no longer fits it is cut short and the synonym list ends.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::System.Int32 _synonymsLimit;
		
		/// <summary>
		/// Written between synonyms after the first one; the first synonym is preceded by an
		/// opening parenthesis instead.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::System.String _synonymsSeparator;
		
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.StackWalk)]
		public abstract bool initialize();
		
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.StackWalk)]
		public abstract object[] getStartWithLabels(global::System.String p0, global::com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback p1);
		
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.StackWalk)]
		public abstract object[] getMatchLabels(global::System.String p0);
		
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.StackWalk)]
		public abstract bool isSingleLabel();
		
		/// <summary>
		/// Plain label of the term; the three-argument getLabel builds on this, so an override here
		/// changes every suggestion label too.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(40)]
		public virtual global::System.String getLabel(global::com.daltedor.contentlibrary.metadata.ITerm term)
		{
			return term.getLabel();
		}
		
		/// <summary>
		/// A term counts as a placeholder exactly when it has no id; DummyTerm returns null from
		/// getTermId, so items made by getDummyItem test true here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(96)]
		public virtual bool isDummy(global::com.daltedor.contentlibrary.metadata.ITerm item)
		{
			if (item.getTermId() == null)
				return true;
			return false;
		}
		
		/// <summary>
		/// No images are provided: this returns null, consistent with hasImages returning false.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(31)]
		public virtual global::org.eclipse.swt.graphics.Image getImage(global::com.daltedor.contentlibrary.metadata.ITerm term)
		{
			return null;
		}
		
		/// <summary>
		/// Example with the default budget of 45: label 'Apple', input 'ap', synonyms 'Apple',
		/// 'apricot', 'Applesauce' gives 'Apple (apricot ,Applesauce)', and with withPath set and
		/// place 'Fruit' the result is 'Apple (apricot ,Applesauce) [Fruit]'.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 97, 67, 105, 108, 104, 104, 101, 119, 
			127, 3, 134, 127, 5, 108, 124, 109, 131, 106, 237, 53, 
			240, 77, 103, 109, 136, 105, 142, 105, 127, 27, 43 })]
		public virtual global::System.String getLabel(global::com.daltedor.contentlibrary.metadata.ITerm term, global::System.String userInput, bool withPath)
		{
			global::System.String label = getLabel(term);
			// Synonyms are considered only when there is typed text; otherwise the label passes
			// through unchanged apart from the optional place.
			if (global::com.daltedor.common.JTextUtil.notEmpty(userInput))
			{
				global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder(label);
				// remaining counts down from the limit; while it still equals the limit no synonym
				// has been written yet, which chooses between '(' and the separator.
				int remaining = this._synonymsLimit;
				foreach (global::System.String synonym in term.getSynonyms())
				{
					// Skips the synonym identical to the label, which also drops the single
					// synonym of a DummyTerm.
					if (global::java.lang.String.instancehelper_equals(synonym, label))
					{
						continue;
					}
					// Matching is a case-insensitive prefix test against the typed text, so an
					// empty synonym never matches non-empty input.
					if (!global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(synonym), global::java.lang.String.instancehelper_toLowerCase(userInput)))
					{
						continue;
					}
					builder.append(" ").append(remaining != this._synonymsLimit ? this._synonymsSeparator : "(");
					// A synonym longer than the remaining budget is cut to that many characters
					// plus '...', and no further synonyms follow; with 3 left, 'avocado' becomes
					// 'avo...' and remaining falls to -4.
					if (global::java.lang.String.instancehelper_length(synonym) > remaining)
					{
						builder.append(global::java.lang.String.instancehelper_substring(synonym, 0, remaining)).append("...");
						remaining -= global::java.lang.String.instancehelper_length(synonym);
						break;
					}
					builder.append(synonym);
					remaining -= global::java.lang.String.instancehelper_length(synonym);
				}
				// Every written synonym is at least as long as the non-empty input, so remaining
				// is below the limit exactly when '(' was written and needs closing.
				if (remaining < this._synonymsLimit)
				{
					builder.append(")");
				}
				label = builder.toString();
			}
			global::System.String path = term.getPath();
			global::java.lang.String.instancehelper_lastIndexOf(path, this._pathSeparator);
			// The place is appended as ' [place]' only when withPath is set and the place is not
			// empty.
			global::System.String place = term.getPlace();
			return new global::java.lang.StringBuilder(global::java.lang.String.valueOf(label)).append(withPath && global::com.daltedor.common.JTextUtil.notEmpty(place) ? new global::java.lang.StringBuilder(" [").append(place).append("]").toString() : "").toString();
		}
		
		/// <summary>
		/// Allocates an array of exactly the list's size so the list's toArray fills it and it
		/// comes back typed as ITerm[]; an empty list gives an empty array.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/daltedor/contentlibrary/metadata/ITerm;>;)[Lcom/daltedor/contentlibrary/metadata/ITerm;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 98, 109 })]
		public virtual global::com.daltedor.contentlibrary.metadata.ITerm[] toArray(global::java.util.List items)
		{
			global::com.daltedor.contentlibrary.metadata.ITerm[] terms = new global::com.daltedor.contentlibrary.metadata.ITerm[items.size()];
			return (global::com.daltedor.contentlibrary.metadata.ITerm[]) items.toArray(terms);
		}
		
		/// <summary>
		/// Wraps free text in a DummyTerm bound to this provider, so a label with no matching term
		/// can still be handled as an ITerm.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(77)]
		public virtual global::com.daltedor.contentlibrary.metadata.ITerm getDummyItem(global::System.String label)
		{
			return new global::com.daltedor.sharepoint.sidebar.properties.BaseTermLabelProvider.DummyTerm(this, 
			                                                                                              label);
		}
		
		/// <summary>
		/// Sets the defaults: ':' as path separator, a 45-character synonym budget and ',' as
		/// synonym separator.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 233, 58, 108, 105, 236, 69 })]
		public BaseTermLabelProvider()
			: base()
		{
			pathSeparator = ":";
			this._synonymsLimit = 45;
			this._synonymsSeparator = ",";
		}
		
		[global::IKVM.Attributes.LineNumberTable(35)]
		public virtual bool hasImages()
		{
			return false;
		}
		
		/// <summary>
		/// Object-typed entry point: the cast to ITerm throws InvalidCastException for any other
		/// type, then the typed isDummy decides; the object overloads below follow the same
		/// pattern.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public virtual bool isDummy(object obj)
		{
			return this.isDummy((global::com.daltedor.contentlibrary.metadata.ITerm) obj);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public virtual global::org.eclipse.swt.graphics.Image getImage(object obj)
		{
			return this.getImage((global::com.daltedor.contentlibrary.metadata.ITerm) obj);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 97, 67 })]
		public virtual global::System.String getLabel(object obj, global::System.String str, bool withPath)
		{
			return this.getLabel((global::com.daltedor.contentlibrary.metadata.ITerm) obj, str, withPath);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public virtual global::System.String getLabel(object obj)
		{
			return this.getLabel((global::com.daltedor.contentlibrary.metadata.ITerm) obj);
		}
		
		
		/// <summary>
		/// Routes the interface's toArray to the typed toArray, returning its ITerm[] as object[].
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public virtual global::System.Object[] __ndf78b5c010909da4c3a071e3(global::java.util.List l)
		{
			return this.toArray(l);
		}
		
		/// <summary>
		/// Routes the interface's getDummyItem to the typed getDummyItem, so it returns a
		/// DummyTerm.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public virtual global::System.Object __nf9eff51ede037366935b1289(global::System.String str)
		{
			return getDummyItem(str);
		}
		#region Redirected methods
		
		/// <summary>
		/// Explicit interface implementations send the interface's getDummyItem and toArray calls
		/// through the two methods above.
		/// </summary>
		object com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.getDummyItem(global::System.String a)
			=> this.__nf9eff51ede037366935b1289(a);
		
		object[] com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.toArray(global::java.util.List a)
			=> this.__ndf78b5c010909da4c3a071e3(a);
		
		#endregion
		
		/// <summary>
		/// Readable by subclasses but settable only inside this class; it reads and writes the same
		/// field as pathSeparator.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Final)]
		protected internal string _pathSeparator
		{
			[global::IKVM.Attributes.HideFromJava]
			get => pathSeparator;
			[global::IKVM.Attributes.HideFromJava]
			private set => pathSeparator = value;
		}
		
		/// <summary>
		/// Placeholder term holding only a label: no id, parent, children, path, place or
		/// description, not available for tagging, and its only synonym is its own label.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "getDummyItem", "(Ljava.lang.String;)Lcom.daltedor.contentlibrary.metadata.ITerm;")]
		[global::IKVM.Attributes.Implements(new string[] {@"com.daltedor.contentlibrary.metadata.ITerm"})]
		internal class DummyTerm : global::java.lang.Object, global::System.IComparable, global::com.daltedor.contentlibrary.metadata.ITerm, global::java.lang.Comparable
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.BaseTermLabelProvider _owner;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			private global::System.String _label;
			
			// Orders by label using Java's case-sensitive lexicographic compare, so 'Beta' against
			// a term labelled 'Alpha' gives a positive value; anything that is not an ITerm gives
			// 1, placing this term after it.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(89)]
			public virtual global::System.Int32 CompareTo(object other)
			{
				return !(other is global::com.daltedor.contentlibrary.metadata.ITerm) ? 1 : global::java.lang.String.instancehelper_compareTo(this._label, ((global::com.daltedor.contentlibrary.metadata.ITerm) other).getLabel());
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 76 })]
			internal DummyTerm(global::com.daltedor.sharepoint.sidebar.properties.BaseTermLabelProvider btlp, global::System.String str)
				: base()
			{
				_owner = btlp;
				this._label = str;
				return ;
			}
			
			[global::IKVM.Attributes.LineNumberTable(79)]
			public virtual global::com.daltedor.contentlibrary.metadata.ITerm[] getChildren()
			{
				return new global::com.daltedor.contentlibrary.metadata.ITerm[0];
			}
			
			[global::IKVM.Attributes.LineNumberTable(80)]
			public virtual global::System.String getLabel()
			{
				return this._label;
			}
			
			[global::IKVM.Attributes.LineNumberTable(81)]
			public virtual global::com.daltedor.contentlibrary.metadata.ITerm getParent()
			{
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(82)]
			public virtual global::System.String getPath()
			{
				return "";
			}
			
			// The null id is what makes the base isDummy report this term as a placeholder.
			[global::IKVM.Attributes.LineNumberTable(83)]
			public virtual global::System.String getTermId()
			{
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(84)]
			public virtual global::System.String getPlace()
			{
				return "";
			}
			
			[global::IKVM.Attributes.LineNumberTable(85)]
			public virtual bool isAvailableForTagging()
			{
				return false;
			}
			
			[global::IKVM.Attributes.LineNumberTable(86)]
			public virtual global::System.String[] getSynonyms()
			{
				return new global::System.String[] {this._label};
			}
			
			// The Java-style compareTo and IComparable.CompareTo both forward to CompareTo, so all
			// three give the same ordering.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(87)]
			public virtual global::System.Int32 compareTo(object that)
			{
				return this.CompareTo(that);
			}
			
			[global::IKVM.Attributes.LineNumberTable(90)]
			public virtual global::System.String getDescription()
			{
				return "";
			}
			
			global::System.Int32 global::System.IComparable.CompareTo(object a)
				=> this.compareTo(a);
		}
	}
}
