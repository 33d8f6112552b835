/*
 * Fills a time-part combo with the hours of a 24-hour day and shows each one with a trailing
 * colon. The base class does the list handling and its own formatting, and this class adds the
 * entries and the separator.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	
	
	public class Hour24Combo : TimePartCombo
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 140, 162, 108})]
		public Hour24Combo(org.eclipse.swt.widgets.Composite parent, int style, int initVal) : base(parent, style, initVal)
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 138, 66, 101, 40, 138})]
		protected internal override void  Init()
		{
			// Adds exactly 24 entries, 0 through 23, in ascending order, so midnight appears only
			// as 0 and never as 24.
			for (int i = 0; i < 24; i++)
			{
				base.Append(i);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(22)]
		protected internal override string getPresentation(java.lang.Integer data)
		{
			// Appends a colon to whatever text the base class makes for the value; for example,
			// base text "7" becomes "7:".
			return new java.lang.StringBuilder(java.lang.String.valueOf(base.getPresentation(data)))
				.append(":").toString();
		}
		/// <summary>
		/// Calling the base ClassInit from the static constructor makes the base type's static
		/// setup run before this class is first used.
		/// </summary>
		static Hour24Combo()
		{
			TimePartCombo.ClassInit();
		}
	}
}
