/*
 * Base class for concrete profile actions. It stores the image key, text, tooltip, action link and
 * hover image given at construction and returns them from the IProfileAction getters. Every
 * constructor ends in the five-argument one, which fills in the values a caller leaves out. Unlike
 * Adapter, it reports itself as clickable and enabled, and it leaves run() to subclasses.
 */
namespace com.daltedor.sharepoint.sidebar.social.actions
{
	using global::com.daltedor.common;
	using global::org.eclipse.swt.graphics;

	public abstract class ProfileAction : global::com.daltedor.sharepoint.sidebar.social.actions.IProfileAction.Adapter
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::com.daltedor.common.ImageKey _image;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private string _text;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private string _tooltip;

		private string _actionLink;

		private global::org.eclipse.swt.graphics.Image _hoverImage;

		/// <summary>
		/// Declared abstract again so every subclass must supply it; the Adapter's run(Event) still
		/// forwards here.
		/// </summary>
		public abstract override void run();

		/// <summary>
		/// The tooltip defaults to the empty string here, not null, while the action link and hover
		/// image default to null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 113 })]
		public ProfileAction(global::com.daltedor.common.ImageKey image, string text)
            : this(image, text, "", null) {
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 130, 111 })]
		public ProfileAction(global::com.daltedor.common.ImageKey image, string text, string tooltip, string actionLink)
            : this(image, text, tooltip, actionLink, null) {
		}

		/// <summary>
		/// All other constructors chain to this one. No value is checked, so nulls pass straight
		/// through to the getters.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 98, 137, 104, 104, 104, 105, 105 })]
		public ProfileAction(global::com.daltedor.common.ImageKey image, string text, string tooltip, string actionLink, global::org.eclipse.swt.graphics.Image hoverImage) {
			this._image = image;
			this._text = text;
			this._tooltip = tooltip;
			this._hoverImage = hoverImage;
			this._actionLink = actionLink;
		}

		/// <summary>
		/// Traced: ProfileAction(key) goes to (key, ""), then to (key, "", "", null), then to the
		/// five-argument form. The result has empty-string text and tooltip and a null link and
		/// hover image.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 162, 111 })]
		public ProfileAction(global::com.daltedor.common.ImageKey image)
            : this(image, "") {
		}

		/// <summary>
		/// Only the action link and the hover image fall back to null here; text and tooltip are
		/// kept as given.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 98, 109 })]
		public ProfileAction(global::com.daltedor.common.ImageKey image, string text, string tooltip)
            : this(image, text, tooltip, null) {
		}

		[global::IKVM.Attributes.LineNumberTable(48)]
		public override global::com.daltedor.common.ImageKey getImage() {
			return this._image;
		}

		[global::IKVM.Attributes.LineNumberTable(53)]
		public override global::org.eclipse.swt.graphics.Image getHoverImage() {
			return this._hoverImage;
		}

		[global::IKVM.Attributes.LineNumberTable(58)]
		public override string getText() {
			return this._text;
		}

		[global::IKVM.Attributes.LineNumberTable(63)]
		public override string getToolTipText() {
			return this._tooltip;
		}

		[global::IKVM.Attributes.LineNumberTable(68)]
		public override string getActionLink() {
			return this._actionLink;
		}

		/// <summary>
		/// Overrides the Adapter's false; subclasses inherit true unless they override it again.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(75)]
		public override bool isClickable() {
			return true;
		}

		/// <summary>
		/// Also overrides the Adapter's false, so every ProfileAction reports itself enabled unless
		/// a subclass changes this.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(80)]
		public override bool getEnabled() {
			return true;
		}
	}
}
