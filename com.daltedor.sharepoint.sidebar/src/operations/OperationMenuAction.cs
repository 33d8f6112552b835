/*
 * Wraps a pluggable context-menu operation as a JFace action for the sidebar's context menu. Every
 * constructor chains down to the one taking an ImageDescriptor. That constructor passes the name
 * and descriptor to TrackableAction and stores the operation and menu group. The FabricImages
 * overload first turns the image into its General descriptor. Enablement is asked of the operation
 * on each call, and running the action starts the operation through trackedRun. The trackItem and
 * trackType overloads call the base class and return this, so calls can be chained without losing
 * the subtype, and Sub adds a submenu display name on top.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using ImageDescriptor = org.eclipse.jface.resource.ImageDescriptor;
	using IAction = org.eclipse.jface.action.IAction;
	using AbstractAction = org.eclipse.jface.action.AbstractAction;
	using IMenuCreator = org.eclipse.jface.action.IMenuCreator;
	using IPropertyChangeListener = org.eclipse.jface.util.IPropertyChangeListener;
	using HelpListener = org.eclipse.swt.events.HelpListener;
	using ContextMenuAction = com.daltedor.sharepoint.sidebar.actions.ContextMenuAction;
	using TrackableAction = com.daltedor.sharepoint.sidebar.actions.TrackableAction;
	using ActionInformation = com.daltedor.sharepoint.sidebar.actions.ActionInformation;
	using FabricImages = com.daltedor.common.FabricImages;
	using ImgType = com.daltedor.common.ImgType;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	/// <summary>
	/// A menu entry whose label, image and group are fixed at construction, while whether it is
	/// enabled and what it does come from the wrapped ContextMenuOperation.
	/// </summary>
	[Implements(new string[]{"com.daltedor.sharepoint.sidebar.actions.ContextMenuAction$FromOperation", "com.daltedor.sharepoint.sidebar.actions.ContextMenuAction$WithFabricImage"})]
	public class OperationMenuAction : TrackableAction, ContextMenuAction.FromOperation, ContextMenuAction.WithFabricImage
	{
		// Has no body; a call to it from another type's static constructor is enough to make the
		// runtime run this class's static constructor first, which in turn runs
		// TrackableAction.ClassInit.
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		// Assigned once, in the ImageDescriptor constructor that every other constructor reaches,
		// and dereferenced without a null check by isEnabled and trackedRun, so a null operation
		// only fails when the menu first queries or runs the entry.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private OperationMenuAction.ContextMenuOperation _operation;
		// Assigned only by the FabricImages constructor; building the entry directly from an
		// ImageDescriptor leaves it null even though the action then has an image.
		private FabricImages _fabricImage;
		// Stored as passed, with no check for null or empty, and returned unchanged by
		// getMenuGroup.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _menuGroup;
		
		// Returns the same operation reference the constructor received.
		[LineNumberTable(43)]
		public virtual OperationMenuAction.ContextMenuOperation getOperation()
		{
			return this._operation;
		}
		
		// Passes a null FabricImages, so the next constructor yields a null descriptor as well and
		// the entry has text only.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			136, 
			98, 
			109
		})]
		public OperationMenuAction(OperationMenuAction.ContextMenuOperation op, string menuGroup, string name):this(op, menuGroup, name, (FabricImages)null)
		{
		}
		
		// Delegates the tracking to TrackableAction and returns this typed as OperationMenuAction,
		// so a chain such as trackItem(item).trackType(t) still ends with the subtype.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			129, 
			130, 
			105
		})]
		public virtual OperationMenuAction trackItem(BaseViewItem items)
		{
			base.trackItem(items);
			return this;
		}
		
		// Returns the same object as trackItem, typed as TrackableAction for callers that only
		// know the base type; hidden from editor completion.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(1)]
		public virtual TrackableAction trackItemAsTrackable(BaseViewItem bvi)
		{
			return this.trackItem(bvi);
		}
		
		// Example: with image null, both the descriptor passed on and _fabricImage are null; with
		// an image, the descriptor is image.getDescriptor(ImgType.General) and the image itself is
		// kept too.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			135, 
			130, 
			127, 
			0, 
			105
		})]
		public OperationMenuAction(OperationMenuAction.ContextMenuOperation op, string menuGroup, string name, FabricImages image):this(op, menuGroup, name, (image != null) ? image.getDescriptor(ImgType.General) : null)
		{
			// Kept alongside the descriptor so getFabricImage can hand back the source image, and
			// stays null when the entry was built without one.
			this._fabricImage = image;
		}
		
		// The label comes from op.getName(), evaluated before any other constructor body runs, so
		// op must be non-null here or construction throws.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			137, 
			66, 
			113
		})]
		public OperationMenuAction(OperationMenuAction.ContextMenuOperation op, string menuGroup):this(op, menuGroup, op.getName())
		{
		}
		
		// Same as the single-item overload, but passes the whole array to TrackableAction.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			130, 
			66, 
			105
		})]
		public virtual OperationMenuAction trackItem(BaseViewItem[] items)
		{
			base.trackItem(items);
			return this;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(1)]
		public virtual TrackableAction trackItemAsTrackable(BaseViewItem[] bviarr)
		{
			return this.trackItem(bviarr);
		}
		
		// The constructor at the end of every chain: the base class gets the label and image, and
		// this class keeps the operation and group.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			133, 
			66, 
			108, 
			104, 
			104
		})]
		public OperationMenuAction(OperationMenuAction.ContextMenuOperation op, string menuGroup, string name, ImageDescriptor desc):base(name, desc)
		{
			// Both fields are set only after the base constructor has returned.
			this._menuGroup = menuGroup;
			this._operation = op;
		}
		
		// Records the action type through TrackableAction and returns this for chaining, like the
		// trackItem overloads.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			127, 
			66, 
			105
		})]
		public virtual OperationMenuAction trackType(ActionInformation.ActionType type)
		{
			base.trackType(type);
			return this;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(1)]
		public virtual TrackableAction trackTypeAsTrackable(ActionInformation.ActionType aiat)
		{
			return this.trackType(aiat);
		}
		
		// Null unless the entry was built through a FabricImages constructor with a non-null
		// image.
		[LineNumberTable(66)]
		public virtual FabricImages getFabricImage()
		{
			return this._fabricImage;
		}
		
		// The group name given at construction; it is never changed afterwards.
		[LineNumberTable(71)]
		public virtual string getMenuGroup()
		{
			return this._menuGroup;
		}
		
		// Values passed through setEnabled do not change what this returns, because the result
		// comes only from the operation.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(76)]
		public override bool isEnabled()
		{
			// Enablement is read from the operation on every call instead of being cached, so the
			// menu reflects the operation's current state.
			return this._operation.isEnabled();
		}
		
		// The TrackableAction hook this class overrides to do its work; here that work is starting
		// the wrapped operation.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			122, 
			98, 
			109
		})]
		protected internal override void trackedRun()
		{
			// The boolean result of start is dropped; a run reports nothing back through this
			// action.
			this._operation.start();
		}
		
		[HideFromJava]
		static OperationMenuAction()
		{
			// Runs TrackableAction's static setup before this type is first used.
			TrackableAction.ClassInit();
		}
		
		// Explicit IAction members forward to the inherited implementations so the interface
		// resolves to them.
		void IAction.addPropertyChangeListener(IPropertyChangeListener A_0)
		{
			((AbstractAction)this).addPropertyChangeListener(A_0);
		}
		
		// Each explicit member forwards to the public member of the same name, so code that holds
		// only an IAction reference gets the inherited behaviour.
		int IAction.getAccelerator()
		{
			return this.getAccelerator();
		}
		
		string IAction.getActionDefinitionId()
		{
			return this.getActionDefinitionId();
		}
		
		string IAction.getDescription()
		{
			return this.getDescription();
		}
		
		ImageDescriptor IAction.getDisabledImageDescriptor()
		{
			return this.getDisabledImageDescriptor();
		}
		
		HelpListener IAction.getHelpListener()
		{
			return this.getHelpListener();
		}
		
		ImageDescriptor IAction.getHoverImageDescriptor()
		{
			return this.getHoverImageDescriptor();
		}
		
		string IAction.getId()
		{
			return this.getId();
		}
		
		ImageDescriptor IAction.getImageDescriptor()
		{
			return this.getImageDescriptor();
		}
		
		IMenuCreator IAction.getMenuCreator()
		{
			return this.getMenuCreator();
		}
		
		int IAction.getStyle()
		{
			return this.getStyle();
		}
		
		string IAction.getText()
		{
			return this.getText();
		}
		
		string IAction.getToolTipText()
		{
			return this.getToolTipText();
		}
		
		bool IAction.isChecked()
		{
			return this.isChecked();
		}
		
		bool IAction.isHandled()
		{
			return this.isHandled();
		}
		
		// Listener removal goes through AbstractAction, matching how listeners are added above.
		void IAction.removePropertyChangeListener(IPropertyChangeListener A_0)
		{
			((AbstractAction)this).removePropertyChangeListener(A_0);
		}
		
		void IAction.setActionDefinitionId(string A_0)
		{
			this.setActionDefinitionId(A_0);
		}
		
		void IAction.setChecked(bool A_0)
		{
			this.setChecked(A_0);
		}
		
		void IAction.setDescription(string A_0)
		{
			this.setDescription(A_0);
		}
		
		void IAction.setDisabledImageDescriptor(ImageDescriptor A_0)
		{
			this.setDisabledImageDescriptor(A_0);
		}
		
		// Reaches the inherited setEnabled, while the isEnabled override above still asks the
		// operation.
		void IAction.setEnabled(bool A_0)
		{
			this.setEnabled(A_0);
		}
		
		void IAction.setHelpListener(HelpListener A_0)
		{
			this.setHelpListener(A_0);
		}
		
		void IAction.setHoverImageDescriptor(ImageDescriptor A_0)
		{
			this.setHoverImageDescriptor(A_0);
		}
		
		void IAction.setId(string A_0)
		{
			this.setId(A_0);
		}
		
		void IAction.setImageDescriptor(ImageDescriptor A_0)
		{
			this.setImageDescriptor(A_0);
		}
		
		void IAction.setMenuCreator(IMenuCreator A_0)
		{
			this.setMenuCreator(A_0);
		}
		
		void IAction.setText(string A_0)
		{
			this.setText(A_0);
		}
		
		void IAction.setToolTipText(string A_0)
		{
			this.setToolTipText(A_0);
		}
		
		void IAction.setAccelerator(int A_0)
		{
			this.setAccelerator(A_0);
		}
		// A menu entry that belongs inside a named submenu; it reuses all of the parent's
		// behaviour and adds only the submenu's display name.
		[Implements(new string[]{"com.daltedor.sharepoint.sidebar.actions.ContextMenuAction$Sub"})]
		public class Sub : OperationMenuAction, ContextMenuAction.Sub
		{
			// Set once in the constructor and returned by getSubMenuDisplayName.
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private string _subMenuDisplayName;
			
			// Empty, like the outer ClassInit; a call to it from elsewhere only triggers this
			// type's static constructor.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void ClassInit()
			{
			}
			
			// Always goes through the FabricImages constructor, so the entry's descriptor is the
			// image's General one, or null when image is null.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 
				120, 
				130, 
				110, 
				105
			})]
			public Sub(OperationMenuAction.ContextMenuOperation op, string menuGroup, string name, string subMenuDisplayName, FabricImages image):base(op, menuGroup, name, image)
			{
				// Stored as given, with no check for null or empty.
				this._subMenuDisplayName = subMenuDisplayName;
			}
			
			[LineNumberTable(96)]
			public virtual ImageDescriptor getSubMenuDescriptor()
			{
				// No separate submenu image is ever supplied; callers must cope with null.
				return null;
			}
			
			[LineNumberTable(101)]
			public virtual string getSubMenuDisplayName()
			{
				// May be null if the caller passed null to the constructor.
				return this._subMenuDisplayName;
			}
			
			[HideFromJava]
			static Sub()
			{
				// Ensures the outer class's static setup has run before this subtype is used.
				OperationMenuAction.ClassInit();
			}
			
			// Re-declares the IAction forwarding for this subtype so the interface maps onto the
			// inherited members.
			void IAction.addPropertyChangeListener(IPropertyChangeListener A_0)
			{
				((AbstractAction)this).addPropertyChangeListener(A_0);
			}
			
			// Sub declares its own IAction forwarding as well; each member again calls the
			// inherited member of the same name.
			int IAction.getAccelerator()
			{
				return this.getAccelerator();
			}
			
			string IAction.getActionDefinitionId()
			{
				return this.getActionDefinitionId();
			}
			
			string IAction.getDescription()
			{
				return this.getDescription();
			}
			
			ImageDescriptor IAction.getDisabledImageDescriptor()
			{
				return this.getDisabledImageDescriptor();
			}
			
			HelpListener IAction.getHelpListener()
			{
				return this.getHelpListener();
			}
			
			ImageDescriptor IAction.getHoverImageDescriptor()
			{
				return this.getHoverImageDescriptor();
			}
			
			string IAction.getId()
			{
				return this.getId();
			}
			
			ImageDescriptor IAction.getImageDescriptor()
			{
				return this.getImageDescriptor();
			}
			
			IMenuCreator IAction.getMenuCreator()
			{
				return this.getMenuCreator();
			}
			
			int IAction.getStyle()
			{
				return this.getStyle();
			}
			
			string IAction.getText()
			{
				return this.getText();
			}
			
			string IAction.getToolTipText()
			{
				return this.getToolTipText();
			}
			
			bool IAction.isChecked()
			{
				return this.isChecked();
			}
			
			bool IAction.isHandled()
			{
				return this.isHandled();
			}
			
			void IAction.removePropertyChangeListener(IPropertyChangeListener A_0)
			{
				((AbstractAction)this).removePropertyChangeListener(A_0);
			}
			
			void IAction.setActionDefinitionId(string A_0)
			{
				this.setActionDefinitionId(A_0);
			}
			
			void IAction.setChecked(bool A_0)
			{
				this.setChecked(A_0);
			}
			
			void IAction.setDescription(string A_0)
			{
				this.setDescription(A_0);
			}
			
			void IAction.setDisabledImageDescriptor(ImageDescriptor A_0)
			{
				this.setDisabledImageDescriptor(A_0);
			}
			
			// Forwards to the inherited setEnabled, while enablement is still read from the
			// operation.
			void IAction.setEnabled(bool A_0)
			{
				this.setEnabled(A_0);
			}
			
			void IAction.setHelpListener(HelpListener A_0)
			{
				this.setHelpListener(A_0);
			}
			
			void IAction.setHoverImageDescriptor(ImageDescriptor A_0)
			{
				this.setHoverImageDescriptor(A_0);
			}
			
			void IAction.setId(string A_0)
			{
				this.setId(A_0);
			}
			
			void IAction.setImageDescriptor(ImageDescriptor A_0)
			{
				this.setImageDescriptor(A_0);
			}
			
			void IAction.setMenuCreator(IMenuCreator A_0)
			{
				this.setMenuCreator(A_0);
			}
			
			void IAction.setText(string A_0)
			{
				this.setText(A_0);
			}
			
			void IAction.setToolTipText(string A_0)
			{
				this.setToolTipText(A_0);
			}
			
			void IAction.setAccelerator(int A_0)
			{
				this.setAccelerator(A_0);
			}
		}
		
		// The pluggable operation behind a menu entry: it supplies the label, decides enablement
		// and does the work when started.
		public interface ContextMenuOperation
		{
			/// <summary>
			/// Gives the default label when the two-argument constructor is used; it is read once,
			/// at construction.
			/// </summary>
			string getName();
			
			/// <summary>
			/// Asked again each time the action's isEnabled is called.
			/// </summary>
			bool isEnabled();
			
			/// <summary>
			/// Called by trackedRun each time the action runs; the returned boolean is not used
			/// there.
			/// </summary>
			bool start();
			
			ContextMenuAction createAction();
		}
	}
}
