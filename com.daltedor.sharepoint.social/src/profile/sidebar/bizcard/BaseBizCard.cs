using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.awareness;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	/// <summary>
	/// The business card layout: the picture on the left, then a panel with the name row (name,
	/// presence and job title), the bottom panel and an optional status line, and an optional
	/// right panel. Subclasses fill the panels through the create/populate hooks; init builds the
	/// card. Controls registered with registerControl make the card react to the mouse, those
	/// registered with registerForSearch show the highlighted search text.
	/// </summary>
	public abstract class BaseBizCard : BaseProfileCard
	{
		protected internal int imageWidth = JUIUtil.scale(48);

		protected internal int imageHeight = JUIUtil.scale(48);

		/// <summary>Space left of the picture.</summary>
		protected internal int horizontalIndent;

		/// <summary>Space above the panel's content.</summary>
		protected internal int contentPaddingTop;

		/// <summary>Space between the picture and the panel.</summary>
		protected internal int _panelHorizontalIndent = JUIUtil.scale(6);

		/// <summary>The user's presence (also an actions provider), when presence is available.</summary>
		protected internal IAwareness _awareness;

		protected internal TightContainer _bottomPanel;

		protected internal TightContainer _rightPanel;

		private Label _statusLabel;

		private readonly java.util.List _searchControls = new java.util.ArrayList();

		private string _highlightPattern;

		protected BaseBizCard(UserSelectionInfo userInfo, SelectionListener nameSelectionListener, Composite parent)
			: base(userInfo, nameSelectionListener, parent)
		{
			GridLayout layout = new GridLayout(3, false);
			layout.marginWidth = JUIUtil.scale(3);
			layout.marginHeight = JUIUtil.scale(3);
			layout.horizontalSpacing = 0;
			setLayout(layout);
		}

		/// <summary>Builds the card in the layout set up by the constructor (subclasses may tune it first).</summary>
		public override bool init()
		{
			createPicture(this);
			TightContainer panel = new TightContainer(this, STYLE, 1, false, 0, 0);
			GridData panelData = new GridData(SWT.FILL, SWT.FILL, true, true);
			panelData.horizontalIndent = _panelHorizontalIndent;
			panelData.verticalIndent = contentPaddingTop;
			panel.setLayoutData(panelData);
			_panel = panel;
			createNameControl();
			createBottomPanel();
			if (_bottomPanel != null)
			{
				populateBottomPanel();
			}
			createBizCardLabels();
			if (showStatusLabel())
			{
				_statusLabel = new Label(_panel, STYLE);
				_statusLabel.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
				JUIUtil.setVisibleAndExclude(_statusLabel, false);
			}
			createRightPanel();
			if (_rightPanel == null)
			{
				panelData.horizontalSpan = 2;
			}
			return true;
		}

		protected internal override void createPicture(Composite c)
		{
			Label picture = new Label(c, STYLE);
			if (_userInfo != null && _userInfo.getImage() != null)
			{
				picture.setImage(_userInfo.getImage());
			}
			GridData data = new GridData(SWT.BEGINNING, SWT.BEGINNING, false, false);
			data.widthHint = imageWidth;
			data.heightHint = imageHeight;
			data.horizontalIndent = horizontalIndent;
			picture.setLayoutData(data);
			registerControl(picture);
		}

		/// <summary>
		/// The name row: the name, the presence beside it and the job title below, in a form
		/// layout (createFormData places further controls there).
		/// </summary>
		protected internal virtual void createNameControl()
		{
			Composite labels = new Composite(_panel, STYLE);
			labels.setLayout(new FormLayout());
			labels.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
			Control awareness = createAwareness(labels);
			createNameLabel(labels);
			Control[] children = labels.getChildren();
			Control name = children[children.Length - 1];
			FormData nameData = createFormData(name);
			if (awareness != null && awareness != name)
			{
				createFormData(awareness);
				nameData.left = new FormAttachment(awareness, JUIUtil.scale(3));
			}
			createJobLabel(labels, name);
		}

		/// <summary>The person's name, clickable when the card has a name listener.</summary>
		protected internal virtual void createNameLabel(Composite parent)
		{
			createNameControl(parent);
			Control[] children = parent.getChildren();
			Control name = children[children.Length - 1];
			registerForSearch(name);
			registerControl(name);
		}

		/// <summary>The presence icon of the person, or null when presence is not available.</summary>
		protected internal virtual Control createAwareness(Composite parent)
		{
			return createAwareness(parent, true);
		}

		protected internal virtual Control createAwareness(Composite parent, bool imageOnly)
		{
			if (_userInfo == null || !AwarenessControl.isAvailable())
			{
				return null;
			}
			Control control = AwarenessControl.createAwarenessControl(parent, _userInfo.toUserInfo(), _userInfo.getDisplayName(), imageOnly);
			_awareness = (IAwareness)control.getData(AwarenessControl.AwarenessKey);
			return control;
		}

		/// <summary>The job title below the given control; returns the control the next row attaches to.</summary>
		protected internal virtual Control createJobLabel(Composite parent, Control above)
		{
			string title = _userInfo == null || _userInfo.getProfile2() == null ? null : _userInfo.getProfile2().getJobTitle();
			if (JTextUtil.IsNullOrEmpty(title))
			{
				return above;
			}
			Label job = new Label(parent, STYLE);
			job.setText(title);
			FormData data = createFormData(job);
			data.top = new FormAttachment(above, JUIUtil.scale(2));
			registerForSearch(job);
			registerControl(job);
			return job;
		}

		/// <summary>Gives the control form data attached to the left of its parent; returns it.</summary>
		protected internal virtual FormData createFormData(Control control)
		{
			FormData data = new FormData();
			data.left = new FormAttachment(0, 0);
			control.setLayoutData(data);
			return data;
		}

		/// <summary>Extra rows of the card; none by default.</summary>
		protected internal virtual void createBizCardLabels()
		{
		}

		protected internal virtual void createBottomPanel()
		{
			_bottomPanel = new TightContainer(_panel, STYLE, 1, false, 0, 0);
			_bottomPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
		}

		protected internal virtual void populateBottomPanel()
		{
		}

		protected internal virtual void createRightPanel()
		{
			_rightPanel = new TightContainer(this, STYLE, 1, false, 0, 0);
			_rightPanel.setLayoutData(new GridData(SWT.END, SWT.FILL, false, true));
			populateRightPanel(_rightPanel);
		}

		protected internal virtual void populateRightPanel(TightContainer rightPanel)
		{
		}

		/// <summary>Whether the card has a line for the status of operations run from it.</summary>
		protected internal virtual bool showStatusLabel()
		{
			return true;
		}

		public override void operationAttempted(com.daltedor.sharepoint.sidebar.operations.CardOperation op)
		{
			if (op is com.daltedor.sharepoint.sidebar.operations.SocialOperation)
			{
				setStatus(((com.daltedor.sharepoint.sidebar.operations.SocialOperation)op).getAttemptedMessage());
			}
		}

		public override void operationSucceeded(com.daltedor.sharepoint.sidebar.operations.CardOperation op)
		{
			if (op is com.daltedor.sharepoint.sidebar.operations.SocialOperation)
			{
				setStatus(((com.daltedor.sharepoint.sidebar.operations.SocialOperation)op).getSucceededMessage());
			}
		}

		public override void operationFailed(com.daltedor.sharepoint.sidebar.operations.CardOperation op)
		{
			setStatus(com.daltedor.sharepoint.social.profile.Messages.Failed);
		}

		private void setStatus(string text)
		{
			if (!JUIUtil.notDisposed(_statusLabel))
			{
				return;
			}
			_statusLabel.setText(JTextUtil.nullToEmpty(text));
			JUIUtil.setVisibleAndExclude(_statusLabel, JTextUtil.notEmpty(text));
			layout(true, true);
		}

		/// <summary>The card's size; without the status line unless includeStatus.</summary>
		public virtual Point getPreferredSize(bool includeStatus)
		{
			Point size = computeSize(SWT.DEFAULT, SWT.DEFAULT);
			if (!includeStatus && JUIUtil.notDisposed(_statusLabel) && _statusLabel.getVisible())
			{
				size.y -= _statusLabel.computeSize(SWT.DEFAULT, SWT.DEFAULT).y;
			}
			return size;
		}

		/// <summary>The pointer over the control counts as over the card.</summary>
		public virtual void registerControl(Control control)
		{
			if (control == null)
			{
				return;
			}
			HoverListener listener = new HoverListener(this);
			control.addListener(SWT.MouseEnter, listener);
			control.addListener(SWT.MouseExit, listener);
		}

		/// <summary>The control shows the search text highlighted (when it can).</summary>
		public virtual void registerForSearch(Control control)
		{
			if (control is Highlightable)
			{
				_searchControls.add(control);
				if (_highlightPattern != null)
				{
					((Highlightable)control).setHighlightedString(_highlightPattern);
				}
			}
		}

		public virtual void setHighlightPattern(string text)
		{
			_highlightPattern = text;
			java.util.Iterator it = _searchControls.iterator();
			while (it.hasNext())
			{
				((Highlightable)it.next()).setHighlightedString(text);
			}
		}

		public virtual void mouseEnter()
		{
		}

		public virtual void mouseExit()
		{
		}

		protected internal override void onDispose()
		{
			_searchControls.clear();
			base.onDispose();
		}

		internal class HoverListener : java.lang.Object, Listener
		{
			private readonly BaseBizCard _card;

			internal HoverListener(BaseBizCard card)
			{
				_card = card;
			}

			public virtual void handleEvent(Event e)
			{
				if (_card.isDisposed())
				{
					return;
				}
				if (e.type == SWT.MouseEnter)
				{
					_card.mouseEnter();
				}
				else
				{
					_card.mouseExit();
				}
			}
		}
	}
}
