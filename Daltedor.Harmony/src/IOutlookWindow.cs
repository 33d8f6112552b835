/*
 * Adds to the window handle and events dispatcher the window's item, its attachment session,
 * sidebar and link events, selection-based item creation, and calls to activate, enable or disable
 * the window.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony
{
    /// <summary>
    /// represents a _Harmony enabled Inspector: an Inspector or Explorer which currently hosts
    /// an IWidgetHost
    /// </summary>
    public interface IOutlookWindow : IMainWindowAccess, IEventsProvider
    {
		event EventHandler Activated;
        /// <summary>
        /// CurrentSession is typed as the base session interface, so delete-on-save or later
        /// members need a cast to IAttachmentsProcessingSession2 or IAttachmentsProcessingSession3.
        /// </summary>
        IAttachmentsProcessingSession CurrentSession { get; }
        event EventHandler Closed;
        bool IsExplorer { get; }
        bool IsInline { get; set;}
        bool IsDummy { get; set;}
        bool IsInlineEditMode { get; }
		object InlineResponseItem { get; }
		bool	SkipIcons { get; }
        bool IsReplyOrForward { get; }
        event EventHandler<SessionCreatedArgs> PreAttachmentsProcessing;
        IOutlookItem OutlookItem { get; }
        object OutlookObj { get; }
        event EventHandler<SidebarCreatedArgs> SidebarCreated;

        event EventHandler<LinkClickedArgs> LinkClicked;
        event EventHandler<LinkValidationArgs> LinkValidation;
        bool WindowDisabled { get; }

		void	Activate();
        void    DisableWindow();
        void	EnableSelectionEvents();
        void    EnableWindow();
		/// <summary>
		/// The parameterless overload takes no Selection; the other accepts an explicit Outlook
		/// Selection.
		/// </summary>
		IOutlookItem CreateFromSelection();
		IOutlookItem CreateFromSelection(Selection selection);
        bool SidebarInitialized { get; }
	}
}
