/*
 * Presents a column filter as a horizontal scale whose positions map, ten units apiece, onto a
 * list of date-time ranges. The constructor builds that list from the column kind and finds the
 * index of the range already filtered on. createDialogArea places the scale at that index, with a
 * centred label naming the selected range and end labels for the bounds. A nested listener snaps
 * each move to a multiple of ten and refreshes the label. okPressed turns the position back into
 * an index and builds, keeps or clears the filter.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using ByteCodeHelper = IKVM.Runtime.ByteCodeHelper;

	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.sharepoint.sidebar.controls;
	using com.daltedor.sharepoint.view;
	using com.daltedor.utils;

	using java.lang;

	using java.util;

	using org.eclipse.jface.viewers;

	using org.eclipse.swt;
	using org.eclipse.swt.layout;
	using org.eclipse.swt.widgets;

	public partial class FilterColumnDialogSlider : dialogs.FilterColumnDialog
	{
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private int FACTOR;

		private Scale _slider;

		[Signature("Ljava/util/List<Ljava/lang/Object;>;")]
		private java.util.List _list;
		/// <summary>
		/// Index into _list of the range held by the incoming filter; it stays 0 when there is no
		/// filter or no match.
		/// </summary>
		private int _initialSelection;
		private string _minValueText;
		private string _maxValueText;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ClassInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lorg/eclipse/swt/widgets/Shell;Lcom/daltedor/sharepoint/view/TableVisibleColumn;Ljava/util/Set<Ljava/lang/Object;>;Lorg/eclipse/jface/viewers/ViewerFilter;Z)V")]
		[LineNumberTable(new byte[] { 159, 131, 66, 238, 56, 169, 104, 247,
	71, 108, 108, 110, 108, 189, 127, 8,
	253, 69, 172, 105, 114, 101, 112, 104,
	227, 61, 243, 71 })]
		public FilterColumnDialogSlider(Shell shell, TableVisibleColumn column, Set data, ViewerFilter currentFilter, bool showEmptyValue)
			: base(shell, column, data, currentFilter)
		{
			FACTOR = 10;
			_initialSelection = 0;
			_minValueText = "";
			_maxValueText = "";
			// Past-only date columns stop at "today"; other date columns get every range, and
			// their right-hand label reads the year after the current one followed by a plus sign.
			if (column.isDateTimeColumn())
			{
				_minValueText = DialogMessages.FilterColumnDialogOldest;
				if (_column.isPastDateTimeColumn())
				{
					_maxValueText = DialogMessages.FilterColumnDialogToday;
					_list = new java.util.ArrayList((java.util.Collection)Arrays.asList((object[])DateTimeRange.getRangesUntilToday()));
				}
				else
				{
					_maxValueText = new java.lang.StringBuilder(java.lang.String.valueOf(Utils.getCurrentYear() + 1)).append("+")
						.toString();
					_list = new java.util.ArrayList((java.util.Collection)Arrays.asList((object[])DateTimeRange.getAllRanges()));
				}
			}
			else
			{
				_list = new ArrayList();
			}
			// The filter's single criterion is compared with each list entry by reference, so only
			// the same range instance counts as a match.
			if ((object)_initialFilter != null)
			{
				object b = JColl.getSingleElement(_initialFilter.getFilteringCriteria());
				for (int c = 0; c < _list.size(); c++)
				{
					if ((object)_list.get(c) == b)
					{
						_initialSelection = c;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Lets the nested listener read the private scale.
		/// </summary>
		[Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
		[LineNumberTable((ushort)37)]
		internal static Scale accessSlider(FilterColumnDialogSlider fcds)
		{
			return fcds._slider;
		}

		[Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)142)]
		internal static string accessSelectedStringValue(FilterColumnDialogSlider fcds)
		{
			return fcds.getSelectedStringValue();
		}

		/// <summary>
		/// Divides the scale position by the ten-unit step to get a list index, then hands that
		/// index to the overload that turns it into display text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)144)]
		private string getSelectedStringValue()
		{
			return getSelectedStringValue(_slider.getSelection() / 10);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 66, 142, 103, 104, 104, 109,
	109, 109, 109, 109, 168, 108, 104, 109,
	145, 109, 168, 109, 105, 142, 151, 114,
	109, 124, 110, 110, 110, 142, 141, 245,
	76, 110, 110, 106, 110, 138, 110, 110,
	109, 110, 138, 103 })]
		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 2;
			gridLayout.makeColumnsEqualWidth = true;
			gridLayout.marginTop = JUIUtil.scale(5);
			gridLayout.marginLeft = JUIUtil.scale(5);
			gridLayout.marginRight = JUIUtil.scale(5);
			gridLayout.horizontalSpacing = JUIUtil.scale(5);
			gridLayout.verticalSpacing = JUIUtil.scale(5);
			composite.setLayout(gridLayout);
			GridData gridData = new GridData(GridData.FILL_HORIZONTAL);
			gridData.horizontalSpan = 2;
			gridData.horizontalIndent = JUIUtil.scale(5);
			gridData.widthHint = JUIUtil.scale(300);
			Label label = new Label(composite, SWT.SHADOW_IN | SWT.CENTER);
			label.setLayoutData(gridData);
			GridData gridData2 = new GridData(GridData.FILL_HORIZONTAL);
			gridData2.horizontalSpan = 2;
			gridData2.horizontalIndent = JUIUtil.scale(5);
			// Scale positions are list indexes times ten, so index 3 starts the thumb at 30.
			int num = (_initialSelection != 0) ? (_initialSelection * 10) : 0;
			_slider = new Scale(composite, SWT.HORIZONTAL);
			_slider.setMinimum(0);
			// With four ranges the scale runs from 0 to 30, one step of 10 per range.
			_slider.setMaximum((_list.size() - 1) * 10);
			_slider.setSelection(num);
			_slider.setIncrement(10);
			_slider.setPageIncrement(10);
			_slider.setLayoutData(gridData2);
			// The label is filled before the listener is attached, so it names the initial range
			// without waiting for an event.
			label.setText(getSelectedStringValue());
			_slider.addListener(SWT.Selection, (Listener)new SliderSelectionListener(this, label));
			Label label2 = new Label(composite, SWT.LEFT);
			label2.setText(_minValueText);
			GridData gridData3 = new GridData(GridData.HORIZONTAL_ALIGN_BEGINNING);
			gridData3.horizontalIndent = JUIUtil.scale(5);
			label2.setLayoutData(gridData3);
			Label label3 = new Label(composite, SWT.RIGHT);
			label3.setText(_maxValueText);
			GridData gridData4 = new GridData(GridData.HORIZONTAL_ALIGN_END);
			gridData4.horizontalIndent = JUIUtil.scale(5);
			label3.setLayoutData(gridData4);
			composite.pack();
			return (Control)composite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 102, 66, 103, 112, 110, 116, 149,
	138, 207, 136, 105 })]
		protected internal override void okPressed()
		{
			// Index 0 means no filter. Moving to a new nonzero index builds a fresh filter from
			// that one range. Returning to the starting index reuses the incoming filter
			// unchanged. Moving from a nonzero start to 0 clears the filter. For example, a start
			// of 3 and a scale at 20 give index 2, so list entry 2 becomes the filter.
			Set setWithCustomComparison = ColumnViewerFilter.getSortedSetWithCustomComparison();
			int selection = _slider.getSelection() / 10;
			if (selection > 0 && selection != _initialSelection)
			{
				setWithCustomComparison.add(_list.get(selection));
				_newFilter = new ColumnViewerFilter(setWithCustomComparison, _column);
			}
			else if (selection == _initialSelection)
			{
				_newFilter = _initialFilter;
			}
			else
			{
				_newFilter = null;
			}
			// _newFilter is set before the base handler runs, because that handler closes the
			// dialog.
			base.okPressed();
		}

		[HideFromJava]
		static FilterColumnDialogSlider()
		{
			dialogs.FilterColumnDialog.ClassInit();
		}

		/// <summary>
		/// Keeps the scale on whole steps and the centred label in step with it.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		internal class SliderSelectionListener : Object, Listener
		{
			[Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal FilterColumnDialogSlider _dialog;

			[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			private Label _label;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 113 })]
			internal SliderSelectionListener(FilterColumnDialogSlider fcds, Label l)
			{
				_dialog = fcds;
				_label = l;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 113, 66, 114, 112, 123, 146, 121 })]
			public virtual void handleEvent(Event @event)
			{
				// Positions between steps are rounded to the nearest multiple of ten with rint,
				// which breaks ties toward even: 27 gives 2.7, rounded to 3, so 30; 25 gives 2.5,
				// rounded to 2, so 20.
				int selection = FilterColumnDialogSlider.accessSlider(_dialog).getSelection();
				int dividend = selection;
				int divisor = 10;
				int remainder = (divisor != -1) ? (dividend % divisor) : 0;
				if (remainder != 0)
				{
					selection = ByteCodeHelper.d2i(Math.rint((double)selection / 10.0)) * 10;
					// Writing back the snapped value keeps later reads of the scale, including the
					// one in okPressed, on an exact index.
					FilterColumnDialogSlider.accessSlider(_dialog).setSelection(selection);
				}
				_label.setText(FilterColumnDialogSlider.accessSelectedStringValue(_dialog));
			}
		}
	}
}
