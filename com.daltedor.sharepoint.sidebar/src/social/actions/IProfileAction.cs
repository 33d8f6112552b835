/*
 * Defines the contract for actions shown on a profile, adding an image key, hover image, tooltip,
 * action link, clickability and listener registration to the feed item action interface. Adapter
 * gives every member a neutral default, so subclasses override only what they need. Separator is
 * an Adapter whose only change is reporting itself as a separator.
 */
namespace com.daltedor.sharepoint.sidebar.social.actions
{
	using global::com.daltedor.common;
	using global::com.daltedor.sharepoint.sidebar;
	using global::Obvaro.SDK.Social.Internal;
	using global::ikvm.@internal;
	using global::IKVM.Attributes;
	using global::IKVM.Runtime;
	using global::java.lang;
	using global::org.eclipse.swt.graphics;
	using global::org.eclipse.swt.widgets;
	using global::org.eclipse.ui.services;

	[global::IKVM.Attributes.Implements(new string[]{"Obvaro.SDK.Social.Internal.IFeedItemViewAction"})]
	public interface IProfileAction : global::Obvaro.SDK.Social.Internal.IFeedItemViewAction
	{
		global::com.daltedor.common.ImageKey getImage();

		bool isClickable();

		// Returns a handle for the registration; the Adapter default returns null, so a caller can
		// get null back.
		global::org.eclipse.ui.services.IDisposable addListener(SideBarViewPart sbvp, global::com.daltedor.sharepoint.sidebar.social.actions.ProfileActionEventListener pael);

		void run(global::org.eclipse.swt.widgets.Event e);

		// Runs the action without an SWT event, as from a click handled elsewhere.
		void run();

		string getToolTipText();

		global::org.eclipse.swt.graphics.Image getHoverImage();

		string getActionLink();

		// Defaults: reference getters return null, boolean getters return false, and run() does
		// nothing.
		[global::IKVM.Attributes.Implements(new string[]{"com.daltedor.sharepoint.sidebar.social.actions.IProfileAction"})]
		public abstract class Adapter : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.social.actions.IProfileAction
		{
            [LineNumberTable(35)]
			public virtual void run() {
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(23)]
			public Adapter() {
			}

			[LineNumberTable(25)]
			public virtual global::org.eclipse.ui.services.IDisposable addListener(SideBarViewPart sidebar, global::com.daltedor.sharepoint.sidebar.social.actions.ProfileActionEventListener listener)
            {
				return null;
			}

			[LineNumberTable(26)]
			public virtual global::com.daltedor.common.ImageKey getImage() {
				return null;
			}

			[LineNumberTable(27)]
			public virtual global::org.eclipse.swt.graphics.Image getHoverImage() {
				return null;
			}

			[LineNumberTable(28)]
			public virtual string getIconName() {
				return null;
			}

			[LineNumberTable(29)]
			public virtual string getDisabledIconName() {
				return null;
			}

			[LineNumberTable(30)]
			public virtual bool getEnabled() {
				return false;
			}

			[LineNumberTable(31)]
			public virtual string getText() {
				return null;
			}

			[LineNumberTable(32)]
			public virtual string getToolTipText() {
				return null;
			}

			[LineNumberTable(33)]
			public virtual bool isClickable() {
				return false;
			}

			[LineNumberTable(34)]
			public virtual bool isSeparator() {
				return false;
			}

			// Drops the SWT event and forwards to run(), so a subclass that overrides only run()
			// handles both entry points.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(36)]
			public virtual void run(global::org.eclipse.swt.widgets.Event e) {
				this.run();
			}

			[LineNumberTable(37)]
			public virtual string getActionLink() {
				return null;
			}
		}

		// Keeps every other Adapter default, so a separator has null text and image and reports
		// itself as neither enabled nor clickable.
		public class Separator : global::com.daltedor.sharepoint.sidebar.social.actions.IProfileAction.Adapter
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(40)]
			public Separator() {
			}

			[global::IKVM.Attributes.LineNumberTable(42)]
			public override bool isSeparator() {
				return true;
			}
		}
	}
}
