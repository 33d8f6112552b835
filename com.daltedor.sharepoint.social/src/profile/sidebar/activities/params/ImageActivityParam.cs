/*
 * Carries an SWT Image and an integer ascent, both stored as given and returned by getters.
 */
using System.Runtime.CompilerServices;
using java.lang;
using org.eclipse.swt.graphics;
using IKVM.Attributes;


namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public class ImageActivityParam : ActivityParam
	{
		/// <summary>
		/// The base text is one object replacement character (U+FFFC), so this param has one
		/// character of text rather than none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 140, 163, 110, 104, 104
				})]
		public ImageActivityParam(Image image, int ascent)
			: base("￼")
		{
			this.image = image;
			this.ascent = ascent;
		}

		[LineNumberTable(22)]
		public virtual Image getImage()
		{
			return image;
		}

		[LineNumberTable(27)]
		public virtual int getAscent()
		{
			return ascent;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Image image;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int ascent;
	}
}
