/*
 * Supplies the team-specific behavior for a multi-selection picker dialog. fillItems loads Office
 * 365 groups, maps them through Office365GroupViewItem.getOnlyTeamsTransformer and adds each
 * non-null result to the dialog's content provider. The list filter hides any element whose
 * trimmed id matches, ignoring case, the id of one of the current favorite teams. Labels show each
 * item's name with the dialog's search text highlighted where it starts a word. Confirmed items go
 * to an AddFavoriteTeamsAction that runs against the active sidebar view part.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common.collections;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.social;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using org.eclipse.ui;
using org.eclipse.ui.part;
using org.eclipse.swt;
using org.eclipse.core.runtime;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.providers
{
    public class TeamsFavoritePickerProvider : FavoritePickerProvider
    {
        [LineNumberTable(new byte[] { 159, 131, 66, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TeamsFavoritePickerProvider(FilteredItemsMultiSelectionDialog parent)
            : base(parent)
        {
        }
        
        [LineNumberTable(new byte[] { 159, 130, 98, 103, 103, 105, 111, 100, 110, 131, 105, 104, 232, 70, 141, 127, 14, 157, 99, 62, 138 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StyledString getStyledText(object element)
        {
            // For a null element, text stays empty, so the result is an empty styled string.
            string text = "";
            StyledString styledString = new StyledString();
            if(element is BaseViewItem)
            {
                text = (element as BaseViewItem).getName();
            }
            else
            {
                if (element != null)
                {
                    // Elements that are not BaseViewItem show their toString text and get no match
                    // highlighting.
                    styledString.append(java.lang.Object.instancehelper_toString(element));
                    return styledString;
                }
            }
            styledString.append(text);
            StyledString.Styler styler = new MatchHighlightStyler(this);
            String regex = _wordMatcher.getPattern();
            // The search text is quoted so that it matches literally, and \b anchors each match to
            // a word start; for example, "sal" highlights "Sal" in "Sales Team" but nothing in
            // "Upsales".
            java.util.regex.Pattern pattern = java.util.regex.Pattern.compile("\\b(" + java.util.regex.Pattern.quote(regex) + ")", java.util.regex.Pattern.CASE_INSENSITIVE);
            java.util.regex.Pattern pattern2 = pattern;
            object obj = text;
            java.lang.CharSequence charSequence = java.lang.CharSequence.Cast(obj);
            java.util.regex.Matcher matcher = pattern2.matcher(charSequence);
            while (matcher.find())
            {
                // setStyle takes an offset and a length, so the end is turned into a length. Each
                // find resumes after the previous match, so overlapping matches are not restyled.
                styledString.setStyle(matcher.start(), matcher.end() - matcher.start(), styler);
            }
            return styledString;
        }

        
        
        [Signature("(Ljava/util/List<Ljava/lang/Object;>;)V")]
        [LineNumberTable(new byte[] { 159, 117, 162, 127, 9 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onSelectedItems(java.util.List addedItems)
        {
            // Every item in addedItems must be a BaseViewItem. Otherwise toArray into a
            // BaseViewItem array throws ArrayStoreException before the action is created.
            new AddFavoriteTeamsAction(SideBarViewPart.getActiveSideBarViewPart(), (BaseViewItem[])addedItems.toArray(new BaseViewItem[0])).run();
        }
        
        
        
        [LineNumberTable(new byte[] { 159, 115, 66, 105, 116 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public  override Image getImage(object element)
        {
            if (element is BaseViewItem)
            {
                return (element as BaseViewItem).getImage(ImgType.General);
            }
            // Elements that are not BaseViewItem all get the generic group image.
            return FabricImages.Group.getImage();
        }
        
        
        
        [LineNumberTable(new byte[] { 159, 114, 162, 105, 143 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string getElementName(object item)
        {
            if (item is BaseViewItem)
            {
                return (item as BaseViewItem).getName();
            }
            // Non-view items are named by their toString text, which matches the label used in
            // getStyledText.
            return java.lang.Object.instancehelper_toString(item);
        }
        
        
        [LineNumberTable(77)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override ViewerFilter getListFilter(ISiteConfiguration _config)
        {
            // A new filter is built on each call. The site configuration argument is not used.
            return new FavoriteTeamsFilter(this);
        }
        
        [Throws(new String[] { "java.lang.Throwable" })]
        [LineNumberTable(new byte[] { 159, 119, 130, 146, 118, 100, 9, 169 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void fillItems(FilteredItemsMultiSelectionDialog.AbstractContentProvider contentProvider, ItemsFilter itemsFilter)
        {
            // The collected list is iterated with casts to Office365GroupViewItem, so the
            // transformer must produce that type or null.
            java.util.List list = JColl.collect(Office365GroupsHelper.getOffice365Groups(true), Office365GroupViewItem.getOnlyTeamsTransformer());
            java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                Office365GroupViewItem groups = (Office365GroupViewItem)iterator.next();
                // Null results from the transformer are skipped rather than added to the dialog.
                if (groups != null)
                {
                    contentProvider.add((object)groups, itemsFilter);
                }
            }
        }
        
        [LineNumberTable(123)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override String getDescription()
        {
            return SideBarMessages.SelectTeamsToAdd;
        }
        
        [LineNumberTable(128)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override String getTitle()
        {
            // The title template receives a single argument: the friendly name of the social
            // server configuration.
            return JTextUtil.format(SideBarMessages.DiscoverTeamsTitle, new Object[1]{UserProfileHelper.getSocialServerConfiguration().getFriendlyName()});
        }

        [EnclosingMethod(null, "getStyledText", "(Ljava.lang.Object;)Lorg.eclipse.jface.viewers.StyledString;")]
        internal class MatchHighlightStyler : StyledString.Styler
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal TeamsFavoritePickerProvider owner;
            
            [LineNumberTable(new byte[] { 159, 142, 98, 232, 122 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal MatchHighlightStyler(TeamsFavoritePickerProvider owner)
            {
                this.owner = owner;
            }
            
            [LineNumberTable(new byte[] { 159, 127, 130, 108 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void applyStyles(TextStyle textStyle)
            {
                // Only the background changes, so matched text keeps its font and foreground
                // color.
                textStyle.background = JUIUtil.getHighlightColor();
            }
        }
        
        [EnclosingMethod(null, "getListFilter", "(Lcom.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;)Lorg.eclipse.jface.viewers.ViewerFilter;")]
        internal class FavoriteTeamsFilter : ViewerFilter
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal TeamsFavoritePickerProvider owner;
            
            [LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 76 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FavoriteTeamsFilter(TeamsFavoritePickerProvider owner)
            {
                this.owner = owner;
            }
            
            [LineNumberTable(new byte[] { 159, 122, 98, 104, 105, 209 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public  override bool select(Viewer viewer, object parentElement, object element)
            {
                // Favorites are fetched again on every select call, which means once for each
                // element the viewer filters.
                IOffice365Group[] favoriteTeams = FavoriteTeamsAndChannelsHelper.getFavoriteTeams(false);
                if (JColl.hasElements(favoriteTeams))
                {
                    // areAll holds only when the element differs from every favorite, so teams
                    // that are already favorites are hidden from the picker.
                    return JColl.areAll(favoriteTeams, (Predicate)new DifferentTeamPredicate(this, element));
                }
                // With no favorites, nothing is filtered out.
                return true;
            }
            
            [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/social/IOffice365Group;>;")]
            [InnerClass(null, 0)]
            [EnclosingMethod(null, "select", "(Lorg.eclipse.jface.viewers.Viewer;Ljava.lang.Object;Ljava.lang.Object;)Z")]
            internal class DifferentTeamPredicate : java.lang.Object, Predicate
            {
                [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
                internal TeamsFavoritePickerProvider.FavoriteTeamsFilter owner;

                [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
                private object element;
                
                [LineNumberTable(84)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual bool evaluate(IOffice365Group item)
                {
                    // Ids are trimmed and compared without case before the result is negated. For
                    // example, " AB12 " and "ab12" count as the same team, so evaluate returns
                    // false. The element must be a BaseViewItem for the cast to succeed.
                    return !java.lang.String.instancehelper_equalsIgnoreCase(java.lang.String.instancehelper_trim(((IOData)item).getId()), java.lang.String.instancehelper_trim(((BaseViewItem)element).getId()));
                }
                
                [LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 82 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal DifferentTeamPredicate(TeamsFavoritePickerProvider.FavoriteTeamsFilter owner, object element)
                {
                    this.owner = owner;
                    // The element is captured per select call, so each predicate compares one
                    // candidate against the list of favorites.
                    this.element = element;
                }
                
                [LineNumberTable(1)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
                public virtual bool evaluate(object obj)
                {
                    // The untyped Predicate entry point casts to IOffice365Group and delegates to
                    // the typed overload, so a non-group argument throws at the cast.
                    return this.evaluate((IOffice365Group)obj);
                }
            }
        }
    }
}
