/*
 * Shows the people part of a sidebar: a title row naming the selected person, with a drop-down
 * menu when a selection holds several people, above a profile panel for the chosen person.
 * setContext takes a people selection, drops duplicate resolvers and passes the resulting array to
 * setProfiles, which fills the title menu and asks for the first person. Resolving a person runs
 * in a background job, and every widget change is posted back to the display thread through
 * syncExec runnables. The array held in _currentPeopleResolvers acts as a shared token: each
 * runnable compares its own array with it by reference and does nothing once a newer selection has
 * replaced it, so late results from an earlier selection never reach the screen.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
	using PropertyChangeEvent = java.beans.PropertyChangeEvent;
	using Runnable = java.lang.Runnable;
	using RuntimeException = java.lang.RuntimeException;
	using ArrayList = java.util.ArrayList;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using NullProgressMonitor = org.eclipse.core.runtime.NullProgressMonitor;
	using Job = org.eclipse.core.runtime.jobs.Job;
	using ISelection = org.eclipse.jface.viewers.ISelection;
	using SWT = org.eclipse.swt.SWT;
	using MouseAdapter = org.eclipse.swt.events.MouseAdapter;
	using MouseEvent = org.eclipse.swt.events.MouseEvent;
	using MouseTrackAdapter = org.eclipse.swt.events.MouseTrackAdapter;
	using SelectionAdapter = org.eclipse.swt.events.SelectionAdapter;
	using SelectionEvent = org.eclipse.swt.events.SelectionEvent;
	using Font = org.eclipse.swt.graphics.Font;
	using Image = org.eclipse.swt.graphics.Image;
	using Point = org.eclipse.swt.graphics.Point;
	using Rectangle = org.eclipse.swt.graphics.Rectangle;
	using FormAttachment = org.eclipse.swt.layout.FormAttachment;
	using FormData = org.eclipse.swt.layout.FormData;
	using FormLayout = org.eclipse.swt.layout.FormLayout;
	using GridData = org.eclipse.swt.layout.GridData;
	using RowLayout = org.eclipse.swt.layout.RowLayout;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Display = org.eclipse.swt.widgets.Display;
	using Label = org.eclipse.swt.widgets.Label;
	using Menu = org.eclipse.swt.widgets.Menu;
	using MenuItem = org.eclipse.swt.widgets.MenuItem;
	using FabricImages = com.daltedor.common.FabricImages;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using SecondJob = com.daltedor.common.SecondJob;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using Event = com.daltedor.sharepoint.sidebar.events.Event;
	using BizcardEvent = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent;
	using BizcardEventType = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType;
	using IBizcardListener = com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener;
	using ICardInfo = com.daltedor.sharepoint.sidebar.extensions.ICardInfo;
	using IPeopleSelection = com.daltedor.sharepoint.sidebar.extensions.IPeopleSelection;
	using IPeopleSelectionEvent = com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent;
	using SocialProvider = com.daltedor.sharepoint.sidebar.extensions.SocialProvider;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using UserSelectionInfoResolver = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfoResolver;

	/// <summary>
	/// Extends BaseSelectionUI, from which it uses the view status, the configuration provider, the
	/// title and full-view wraps, the size button and the loading indicator; it adds the title row
	/// and the people-specific loading message and image.
	/// </summary>
	public class PeopleSelectionUI : BaseSelectionUI
	{
		private static readonly Logger Log = Logger.getLogger(typeof(PeopleSelectionUI).FullName);
		/// <summary>
		/// Profile panel for the person shown; updateProfileControl disposes it and builds a new
		/// one whenever a resolved profile is applied.
		/// </summary>
		private PeopleSelectionProfileComposite _currentProfileControl;
		/// <summary>
		/// Deduplicated resolvers of the current selection. setContext stores a new array for every
		/// accepted selection, so its reference identifies that selection, and the jobs and
		/// runnables compare against it with ==.
		/// </summary>
		private UserSelectionInfoResolver[] _currentPeopleResolvers;
		/// <summary>
		/// One listener shared by every radio item of the people menu; it reads the resolver stored
		/// in the clicked item's data.
		/// </summary>
		private readonly SelectionAdapter _peopleSelectionListener;
		private PeopleSelectionControl _peopleSelectionControl;
		/// <summary>
		/// Resolver whose result was last applied; written by ApplyProfileRunnable on the display
		/// thread and compared by reference in setCurrentProfile and when menu items are checked.
		/// </summary>
		private UserSelectionInfoResolver _currentProfile;
		/// <summary>
		/// Resolved info for _currentProfile; null when resolution failed or returned nothing.
		/// </summary>
		private UserSelectionInfo _currentResolvedProfile;
		private IBizcardListener _bizcardListener;
		/// <summary>
		/// Selection key of the last accepted event; setContext ignores a later event whose key is
		/// equal to it.
		/// </summary>
		private volatile object _currentPeople;
		/// <summary>
		/// True when the current selection holds more than one person; in that case the title label
		/// is not registered with the profile panel.
		/// </summary>
		private bool _isMultiple;
		private readonly SideBarViewPart _sidebar;
		/// <summary>True while the constructor restores the stored status, which need not be stored again.</summary>
		private bool _beforeViewStatusInited;

		/// <summary>
		/// The people panel of the sidebar. It opens in the status the user left it in (minimized or
		/// summary) when one is stored, else as openMinimized says.
		/// </summary>
		public PeopleSelectionUI(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized)
			: base(parent, style, wrap, openMinimized)
		{
			_sidebar = sidebar;
			_peopleSelectionListener = new PeopleSelectionListener(this);
			_bizcardListener = new BizcardListener(this);
			// Only the values 1 and 2 are restored; any other stored value is ignored and leaves
			// the state the base constructor set up.
			int stored = _configProvider.getPeopleViewStatus();
			if (stored == 1 || stored == 2)
			{
				_beforeViewStatusInited = true;
				// The flag is cleared in finally, so an exception in setState cannot leave later
				// status changes unsaved.
				try
				{
					setState(stored);
				}
				finally
				{
					_beforeViewStatusInited = false;
				}
			}
		}

		public override void setState(int status)
		{
			// The status is stored for the next start, except the one restored while the panel
			// is built.
			if (!_beforeViewStatusInited)
			{
				_configProvider.setPeopleViewStatus(status);
			}
			base.setState(status);
		}

		/// <summary>
		/// Schedules a ResolveProfileJob as a system job unless the requested resolver is already
		/// the current one by reference. A view status of -1 forces a new resolution even for the
		/// same resolver.
		/// </summary>
		private void setCurrentProfile(UserSelectionInfoResolver profile, UserSelectionInfoResolver[] profiles)
		{
			if (_currentViewStatus == -1 || profile != _currentProfile)
			{
				((Job)new ResolveProfileJob(this, true, profile, profiles)).schedule();
			}
		}

		/// <summary>
		/// Null-safe equality for selection keys: two nulls are equal, a null and a non-null are
		/// not, and otherwise the first value's Equals decides.
		/// </summary>
		private bool equals(object a, object b)
		{
			if (a == null)
			{
				return b == null;
			}
			return a.Equals(b);
		}

		/// <summary>
		/// Keeps the first occurrence of each resolver in the original order, using the list's
		/// equals-based contains; for example [A, B, A] gives [A, B]. A new array is returned even
		/// when nothing was removed, so every accepted selection gets its own array identity.
		/// </summary>
		private UserSelectionInfoResolver[] resolveDuplicates(UserSelectionInfoResolver[] users)
		{
			ArrayList list = new ArrayList();
			foreach (UserSelectionInfoResolver usir in users)
			{
				if (!list.contains(usir))
				{
					list.add(usir);
				}
			}
			return (UserSelectionInfoResolver[])list.toArray(new UserSelectionInfoResolver[list.size()]);
		}

		/// <summary>
		/// Proceeds only while the panel is alive and the array is still the current one, so a call
		/// for a replaced selection is dropped. The title shows the first person's temporary title
		/// at once, before any resolution; an empty array clears the title and passes null on to
		/// setCurrentProfile.
		/// </summary>
		private void setProfiles(UserSelectionInfoResolver[] profiles)
		{
			if (isDisposed() || profiles != _currentPeopleResolvers)
			{
				Log.fine("setProfiles: isDisposed() || profiles != _currentPeopleResolvers");
				return;
			}

			_isMultiple = profiles != null && profiles.Length > 1;

			_peopleSelectionControl._titleText.setText(profiles.Length == 0 ? "" : profiles[0].getTemporaryTitle());

			if (_currentProfileControl != null)
			{
				_currentProfileControl.dispose();
			}

			Log.log(Level.FINEST, "profiles.length " + profiles.Length);

			// The title menu is rebuilt before the resolve job is scheduled, so its items already
			// exist when UpdateTitleRunnable looks for the chosen resolver.
			_peopleSelectionControl.setProfiles(profiles);

			setCurrentProfile(profiles.Length == 0 ? null : profiles[0], profiles);
		}

		/// <summary>
		/// Replaces the profile panel with one built from info. A null info returns early and keeps
		/// the old panel. A new panel is built only while a current resolver exists and the
		/// full-view wrap has not been disposed.
		/// </summary>
		private void updateProfileControl(UserSelectionInfo info)
		{
			if (info == null)
			{
				return;
			}

			if (_currentProfileControl != null)
			{
				_currentProfileControl.dispose();
				_currentProfileControl = null;
			}

			if (_currentProfile != null && !_fullviewWrap.isDisposed())
			{
				try
				{
					_currentProfileControl = new PeopleSelectionProfileComposite(_fullviewWrap, info);
					// The title label is registered with the panel only for a single person; with
					// several people, pressing the title opens the people menu instead.
					if (!_isMultiple)
					{
						_currentProfileControl.registerControl(_peopleSelectionControl._titleText);
					}

					_currentProfileControl.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
					_fullviewWrap.layout(true, true);

					//bubbling events to the peopleselectionui -> sidebar
					if (_bizcardListener != null)
					{
						_currentProfileControl.addBizcardListener(_bizcardListener);
					}
				}
				catch (RuntimeException e)
				{
					// When the constructor threw, no reference to the partly built panel exists,
					// so the wrap's second child, if there is one, is disposed by position
					// instead.
					if (_currentProfileControl == null)
					{
						Control[] ch = _fullviewWrap.getChildren();
						if (ch.Length > 1)
						{
							ch[1].dispose();
						}
					}
					Log.log(Level.SEVERE, "", e);
				}
			}
		}

		/// <summary>
		/// Synchronized on the instance, so selections are taken one at a time.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void setContext(ISelection selection)
		{
			if (!(selection is IPeopleSelectionEvent))
			{
				return;
			}

			IPeopleSelectionEvent peopleSelectionEvent = (IPeopleSelectionEvent)selection;

			// A repeated selection key is ignored, so choosing the same people again does not
			// restart resolution.
			if (equals(_currentPeople, peopleSelectionEvent.getSelectionKey()))
			{
				Log.finest("same people array. ignored.");
				return;
			}
			_currentPeopleResolvers = peopleSelectionEvent.getUserResolvers();
			if (_currentPeopleResolvers != null)
			{
				_currentPeopleResolvers = resolveDuplicates(_currentPeopleResolvers);
			}
			// Null resolvers become an empty array, so later code can read Length without a null
			// check.
			if (_currentPeopleResolvers == null)
			{
				_currentPeopleResolvers = new UserSelectionInfoResolver[0];
			}
			UserSelectionInfoResolver[] peopleResolvers = _currentPeopleResolvers;

			// The key is recorded before setProfiles runs, so a later event with the same key is
			// ignored even if setProfiles returned early.
			_currentPeople = peopleSelectionEvent.getSelectionKey();
			Log.finest("Assigning current people " + ((_currentPeople != null) ? _currentPeople.ToString() : "null"));
			setProfiles(peopleResolvers);
		}

		/// <summary>
		/// Collects each non-empty user name in input order; people without one are skipped, so the
		/// result can be shorter than the input.
		/// </summary>
		private string[] getUserNames(IPeopleSelection[] peoples)
		{
			ArrayList userIds = new ArrayList();
			foreach (IPeopleSelection p in peoples)
			{
				if (JTextUtil.notEmpty(p.getUserName()))
				{
					userIds.add(p.getUserName());
				}
			}
			return (string[])userIds.toArray(new string[userIds.size()]);
		}

		/// <summary>
		/// Works like getUserNames but for email addresses, except that a null array gives null
		/// instead of an empty array.
		/// </summary>
		private string[] getEmails(IPeopleSelection[] peoples)
		{
			if (peoples == null)
			{
				return null;
			}

			ArrayList list = new ArrayList();
			foreach (IPeopleSelection p in peoples)
			{
				if (JTextUtil.notEmpty(p.getEmail()))
				{
					list.add(p.getEmail());
				}
			}
			return (string[])list.toArray(new string[list.size()]);
		}

		public override string getLoadingContolMessage()
		{
			return Messages.PeopleSelectionUI_FindingPeople;
		}

		public override Image getLoadingControlImage()
		{
			return FabricImages.PEOPLE_IMG.getImage();
		}

		/// <summary>
		/// Builds the title row with a FormLayout and scaled margins: the people icon sits at the
		/// left, the selection control three pixels to its right and two pixels above the top edge,
		/// and the size button at the right edge, with a separator label attached between the
		/// selection control and the size button.
		/// </summary>
		protected internal override Composite createTitleComposite(Composite parent)
		{
			Composite titleComposite = new Composite(parent, SWT.NONE);
			FormLayout layout = new FormLayout();
			layout.marginLeft = JUIUtil.scale(3);
			layout.marginRight = JUIUtil.scale(3);
			layout.marginTop = JUIUtil.scale(3);
			layout.spacing = JUIUtil.scale(2);
			titleComposite.setLayout(layout);

			Label titleImg = new Label(titleComposite, 1);
			titleImg.setImage(FabricImages.PEOPLE_IMG.getImage());

			_peopleSelectionControl = new PeopleSelectionControl(this, titleComposite);

			Label bodyLine = new Label(titleComposite, 1);

			FormData titleImgData = BaseSelectionUI.createHorizontalFormData(new FormAttachment(0), null);
			titleImg.setLayoutData(titleImgData);

			bodyLine.setLayoutData(BaseSelectionUI.createHorizontalFormData(new FormAttachment(_peopleSelectionControl), new FormAttachment(_btnSize)));

			FormData titleControlData = BaseSelectionUI.createHorizontalFormData(new FormAttachment(titleImg, 3), null);
			titleControlData.top = new FormAttachment(0, -2);
			_peopleSelectionControl.setLayoutData(titleControlData);

			_btnSize = createImageButton(titleComposite, FabricImages.MAXIMIZE_ICON_16_16.getImage(), _sizeButtonListener);
			_btnSize.setToolTipText(Messages.PeopleSelectionUI_Minimize);
			_btnSize.setLayoutData(BaseSelectionUI.createHorizontalFormData(null, new FormAttachment(100)));

			return titleComposite;
		}

		/// <summary>
		/// Brings the size button in line with the current view status each time the control is
		/// requested.
		/// </summary>
		public override Control getControl()
		{
			updateViewStatusButton();
			return base.getControl();
		}

		internal class PeopleSelectionListener : SelectionAdapter
		{
			private readonly PeopleSelectionUI _owner;

			internal PeopleSelectionListener(PeopleSelectionUI owner)
			{
				_owner = owner;
			}

			/// <summary>
			/// Each menu item carries its resolver as data. The job gets the array that is current
			/// at click time, so its runnables are dropped if the selection changes in the
			/// meantime.
			/// </summary>
			public override void widgetSelected(SelectionEvent evt)
			{
				UserSelectionInfoResolver profile = (UserSelectionInfoResolver)((MenuItem)evt.widget).getData();
				UserSelectionInfoResolver[] profiles = _owner._currentPeopleResolvers;
				((Job)new SelectProfileJob(_owner, profile, profiles)).schedule();
			}
		}

		internal class SelectProfileJob : SecondJob
		{
			private readonly PeopleSelectionUI _owner;
			private readonly UserSelectionInfoResolver _profile;
			private readonly UserSelectionInfoResolver[] _profiles;

			internal SelectProfileJob(PeopleSelectionUI owner, UserSelectionInfoResolver profile, UserSelectionInfoResolver[] profiles)
			{
				_owner = owner;
				_profile = profile;
				_profiles = profiles;
			}

			/// <summary>
			/// Runs off the display thread. After the resolution is scheduled, a panel in status 1
			/// is switched to status 2 on the display thread; that goes through setState outside
			/// the constructor, so the new status is also stored for the next start.
			/// </summary>
			protected internal override void run()
			{
				_owner.setCurrentProfile(_profile, _profiles);

				if (_owner._currentViewStatus == 1)
				{
					Display.getDefault().syncExec(new SetStateRunnable(_owner));
				}
			}
		}

		internal class SetStateRunnable : Runnable
		{
			private readonly PeopleSelectionUI _owner;

			internal SetStateRunnable(PeopleSelectionUI owner)
			{
				_owner = owner;
			}

			public void run()
			{
				_owner.setState(2);
				Log.fine("_peopleSelectionListener.widgetSelected");
			}
		}

		internal class BizcardListener : IBizcardListener
		{
			private readonly PeopleSelectionUI _owner;

			internal BizcardListener(PeopleSelectionUI owner)
			{
				_owner = owner;
			}

			/// <summary>
			/// Only DisplayBizcard events are passed on, with the event data handed to the sidebar
			/// as the card to show; events of other types are dropped.
			/// </summary>
			public virtual void handleEvent(BizcardEvent be)
			{
				if (be.getType() == BizcardEventType.DisplayBizcard)
				{
					_owner._sidebar.displayBizcard((ICardInfo)be.getData());
				}
			}

			/// <summary>
			/// Generic entry point: the event is cast to BizcardEvent and handled by the overload
			/// above.
			/// </summary>
			public virtual void handleEvent(Event e)
			{
				handleEvent((BizcardEvent)e);
			}
		}

		internal class ResolveProfileJob : SecondJob
		{
			private readonly PeopleSelectionUI _owner;
			private readonly UserSelectionInfoResolver _profile;
			private readonly UserSelectionInfoResolver[] _profiles;

			internal ResolveProfileJob(PeopleSelectionUI owner, bool isSystemJob, UserSelectionInfoResolver profile, UserSelectionInfoResolver[] profiles)
				: base(isSystemJob)
			{
				_owner = owner;
				_profile = profile;
				_profiles = profiles;
			}

			/// <summary>
			/// The order matters. The loading indicator is shown, the resolver runs on this job
			/// thread, and the indicator is hidden in finally even when resolution throws; only
			/// then is the result applied. A failed resolution is logged and applied as null, which
			/// keeps the previous profile panel but clears the title image.
			/// </summary>
			protected internal override void run()
			{
				Display.getDefault().syncExec(new ShowLoadingRunnable(_owner, _profiles));
				UserSelectionInfo info = null;
				try
				{
					info = _owner._peopleSelectionControl.resolveAndSetProfile(_profile, _profiles);
				}
				catch (Exception e)
				{
					Log.log(Level.SEVERE, "", e);
				}
				finally
				{
					JUIUtil.syncExec(new HideLoadingRunnable(_owner, _profiles));
				}
				JUIUtil.syncExec(new ApplyProfileRunnable(_owner, _profiles, _profile, info));
			}
		}

		internal class ShowLoadingRunnable : Runnable
		{
			private readonly PeopleSelectionUI _owner;
			private readonly UserSelectionInfoResolver[] _profiles;

			internal ShowLoadingRunnable(PeopleSelectionUI owner, UserSelectionInfoResolver[] profiles)
			{
				_owner = owner;
				_profiles = profiles;
			}

			/// <summary>
			/// Skipped when a newer selection has replaced this job's array, so a stale job never
			/// shows the indicator over the selection now on screen.
			/// </summary>
			public void run()
			{
				if (_profiles != _owner._currentPeopleResolvers)
				{
					return;
				}
				_owner.showLoadingIndicator(true);
			}
		}

		internal class HideLoadingRunnable : Runnable
		{
			private readonly PeopleSelectionUI _owner;
			private readonly UserSelectionInfoResolver[] _profiles;

			internal HideLoadingRunnable(PeopleSelectionUI owner, UserSelectionInfoResolver[] profiles)
			{
				_owner = owner;
				_profiles = profiles;
			}

			/// <summary>
			/// Same stale check as ShowLoadingRunnable, so a stale job cannot hide an indicator
			/// that belongs to a newer resolution.
			/// </summary>
			public void run()
			{
				if (_profiles != _owner._currentPeopleResolvers)
				{
					return;
				}
				_owner.showLoadingIndicator(false);
			}
		}

		internal class ApplyProfileRunnable : Runnable
		{
			private readonly PeopleSelectionUI _owner;
			private readonly UserSelectionInfoResolver[] _profiles;
			private readonly UserSelectionInfoResolver _profile;
			private readonly UserSelectionInfo _info;

			internal ApplyProfileRunnable(PeopleSelectionUI owner, UserSelectionInfoResolver[] profiles, UserSelectionInfoResolver profile, UserSelectionInfo info)
			{
				_owner = owner;
				_profiles = profiles;
				_profile = profile;
				_info = info;
			}

			/// <summary>
			/// Applies the result only for the selection still shown. The resolver is made current
			/// before updateProfileControl runs, because that method builds a panel only while a
			/// current resolver exists.
			/// </summary>
			public void run()
			{
				if (_profiles != _owner._currentPeopleResolvers)
				{
					return;
				}
				_owner._currentProfile = _profile;
				_owner._currentResolvedProfile = _info;
				_owner.updateProfileControl(_owner._currentResolvedProfile);
				// Listeners receive a "Person" event with the resolved info as the old value and
				// the resolver as the new value.
				_owner.firePropertyChanged(new PropertyChangeEvent(this, "Person", _owner._currentResolvedProfile, _owner._currentProfile));
				// Without a resolved profile the title image is set to null, which removes any
				// image left from the previous person.
				Image titleImage = null;
				if (_owner._currentResolvedProfile != null)
				{
					titleImage = SocialProvider.instance().getIntegratedTitleImage(_owner._currentResolvedProfile.getProfile2());
				}
				if (JUIUtil.notDisposed(_owner._peopleSelectionControl._titleImg))
				{
					_owner._peopleSelectionControl._titleImg.setImage(titleImage);
				}
				_owner._peopleSelectionControl.layout(true, true);
			}
		}

		/// <summary>
		/// Title part of the row: a link-styled name label, an image label for the resolved person
		/// and a drop-down arrow. It owns the people menu, which exists only while the selection
		/// holds more than one person.
		/// </summary>
		private class PeopleSelectionControl : Composite
		{
			internal readonly Label _titleText;
			internal readonly Label _titleImg;
			internal readonly Label _peoplePopupArrow;
			internal readonly Font _overFont;
			internal readonly Font _normalFont;
			internal Menu _peoplePopupMenu;
			internal readonly PeopleSelectionUI _owner;

			public PeopleSelectionControl(PeopleSelectionUI psui, Composite parent)
				: base(parent, 8)
			{
				_owner = psui;

				RowLayout titleLayout = new RowLayout(SWT.HORIZONTAL);
				titleLayout.marginHeight = 0;
				titleLayout.marginWidth = 0;
				titleLayout.spacing = JUIUtil.scale(3);
				setLayout(titleLayout);

				_titleText = new Label(this, 1);
				// Two fonts are made from the title label, one for normal display and one for
				// hover. The track listener swaps them only while the menu exists.
				_normalFont = JUIUtil.createFont(_titleText, true, false);
				_overFont = JUIUtil.createFont(_titleText, true, true);
				_titleText.setFont(_normalFont);
				_titleText.setForeground(JUIUtil.getLinkColor());
				JUIUtil.setCssClassName(_titleText, "Link");

				_titleImg = new Label(this, 1);

				_peoplePopupArrow = new Label(this, SWT.PUSH);
				_peoplePopupArrow.setImage(FabricImages.DROP_LIST_BUTTON.getImage());
				// The arrow stays hidden until setProfiles finds more than one person.
				_peoplePopupArrow.setVisible(false);

				TitleMouseListener mouseListener = new TitleMouseListener(this);

				TitleMouseTrackListener mouseTrackListener = new TitleMouseTrackListener(this);

				_titleText.addMouseTrackListener(mouseTrackListener);
				_peoplePopupArrow.addMouseTrackListener(mouseTrackListener);
				// Listeners sit on the label, the arrow and the control itself, so a hover or
				// press anywhere on the title counts.
				this.addMouseTrackListener(mouseTrackListener);

				_titleText.addMouseListener(mouseListener);
				_peoplePopupArrow.addMouseListener(mouseListener);
				this.addMouseListener(mouseListener);
			}

			/// <summary>
			/// Disposes any previous menu first. For two or more people it builds one radio item
			/// per resolver, stores the resolver as item data, checks the item whose resolver is
			/// the current one by reference, and shows the arrow with a hand cursor. Otherwise no
			/// menu exists and the arrow is hidden. For example, three people give three items and
			/// a clickable title, while one person gives a plain title.
			/// </summary>
			internal void setProfiles(UserSelectionInfoResolver[] profiles)
			{
				if (_peoplePopupMenu != null)
				{
					_peoplePopupMenu.dispose();
					_peoplePopupMenu = null;
				}
				if (profiles.Length > 1)
				{
					_peoplePopupMenu = new Menu(this.getShell(), SWT.POP_UP);
					_peoplePopupArrow.setVisible(true);
					foreach (UserSelectionInfoResolver usir in profiles)
					{
						MenuItem item = new MenuItem(_peoplePopupMenu, SWT.RADIO);
						item.setText(usir.getTemporaryTitle());
						item.setData(usir);
						item.setSelection(usir == _owner._currentProfile);

						item.addSelectionListener(_owner._peopleSelectionListener);
					}
					this.setCursor(this.getDisplay().getSystemCursor(SWT.CURSOR_HAND));
				}
				else
				{
					_peoplePopupArrow.setVisible(false);
					this.setCursor(this.getDisplay().getSystemCursor(SWT.CURSOR_ARROW));
				}
				_owner._titleControl.layout(true);
			}

			/// <summary>
			/// Runs on the job thread. The title is chosen as follows: no resolver gives the
			/// no-people message, a non-empty resolved display name comes next, and otherwise the
			/// temporary title is kept. The title is posted to the display thread before the info,
			/// which may be null, is returned.
			/// </summary>
			internal UserSelectionInfo resolveAndSetProfile(UserSelectionInfoResolver resolvableProfile, UserSelectionInfoResolver[] profiles)
			{
				UserSelectionInfo info = resolvableProfile == null ? null : resolvableProfile.resolve(new NullProgressMonitor());
				string resolvedTitle = Messages.PeopleSelectionUI_NoPeopleFound;
				if (resolvableProfile != null)
				{
					resolvedTitle = info != null && JTextUtil.notEmpty(info.getDisplayName()) ? info.getDisplayName() : resolvableProfile.getTemporaryTitle();
				}

				JUIUtil.syncExec(new UpdateTitleRunnable(this, profiles, resolvableProfile, resolvedTitle));

				return info;
			}

			internal class TitleMouseListener : MouseAdapter
			{
				private readonly PeopleSelectionControl _control;

				internal TitleMouseListener(PeopleSelectionControl control)
				{
					_control = control;
				}

				/// <summary>
				/// Opens the menu just below the control. The point (0, height - 3) in control
				/// coordinates is converted to display coordinates; for a 20-pixel-high client area
				/// that is (0, 17). Without a menu a press does nothing.
				/// </summary>
				public override void mouseDown(MouseEvent evt)
				{
					if (_control._peoplePopupMenu != null)
					{
						_control.setFocus();
						Rectangle clientArea = _control.getClientArea();
						Point p = _control.toDisplay(new Point(0, clientArea.height - 3));
						_control._peoplePopupMenu.setLocation(p);
						_control._peoplePopupMenu.setVisible(true);
					}
				}
			}

			internal class TitleMouseTrackListener : MouseTrackAdapter
			{
				private readonly PeopleSelectionControl _control;

				internal TitleMouseTrackListener(PeopleSelectionControl control)
				{
					_control = control;
				}

				/// <summary>
				/// The hover font is used only when there is a menu to open, which signals that the
				/// title is clickable.
				/// </summary>
				public override void mouseEnter(MouseEvent e)
				{
					if (_control._peoplePopupMenu != null)
					{
						_control._titleText.setFont(_control._overFont);
					}
				}

				public override void mouseExit(MouseEvent e)
				{
					if (_control._peoplePopupMenu != null)
					{
						_control._titleText.setFont(_control._normalFont);
					}
				}
			}

			internal class UpdateTitleRunnable : Runnable
			{
				private readonly PeopleSelectionControl _control;
				private readonly UserSelectionInfoResolver[] _profiles;
				private readonly UserSelectionInfoResolver _profile;
				private readonly string _newTitle;

				internal UpdateTitleRunnable(PeopleSelectionControl control, UserSelectionInfoResolver[] profiles, UserSelectionInfoResolver profile, string newTitle)
				{
					_control = control;
					_profiles = profiles;
					_profile = profile;
					_newTitle = newTitle;
				}

				/// <summary>
				/// Skipped for a replaced selection. The menu item whose data is this same resolver
				/// gets the resolved title and the check mark, and the label and its tooltip show
				/// the title, with null shown as empty text.
				/// </summary>
				public void run()
				{
					if (_control._owner._currentPeopleResolvers != _profiles)
					{
						return;
					}
					if (_control._peoplePopupMenu != null && !_control._peoplePopupArrow.isDisposed())
					{
						foreach (MenuItem item in _control._peoplePopupMenu.getItems())
						{
							if (item.getData() == (object)_profile)
							{
								item.setText(_newTitle);
								item.setSelection(true);
								break;
							}
						}
					}
					if (!_control._titleText.isDisposed())
					{
						_control._titleText.setText(JTextUtil.nullToEmpty(_newTitle));
						_control._titleText.setToolTipText(JTextUtil.nullToEmpty(_newTitle));
					}
					if (!_control._owner._titleControl.isDisposed())
					{
						_control._owner._titleControl.layout(true);
					}
				}
			}
		}
	}
}
