using System;
using System.Web;
using com.daltedor.utils;
using com.daltedor.social;

namespace Obvaro.SDK.Social.Internal
{

   public class ActivityConsts
    {
        /// <summary>
        /// Key to logged in user profile which is put in provider parameters.
        /// All the code that deals with social activities expect that this profile has non-null social properties.
        ///
        /// Provider has to readPerson() call for it as a minimum
        ///
        /// if provider can return social properties that are aggregated to include organizations that this user
        /// is a memember of, then we can extend the social communities app to show aggregated communities
        /// the user is member of.
        /// </summary>
        public const string INIT_LOGGED_IN_USER_PROFILE = "LOGGED_IN_USER_PROFILE";

        public const string INIT_SOCIAL_SERVER_SITE = "SOCIAL_SERVER_SITE";

        /// <summary>
        /// if set to true then the provider needs to persist its params - it is not happening by default
        /// to save network roundtrips in read-only scenarios.
        /// </summary>
        public const string PROV_PERSIST = "PROV_PERSIST";

        /// <summary>
        /// Parameter for statuse message activity ('what are you doing' field)
        /// </summary>
        public const string STATUS_MESSAGE = "STATUS_MESSAGE";

        /// <summary>
        /// Parameter for activity in community feed tab. This is name of the community
        /// </summary>
        public const string TAB_NAME = "TAB_NAME";

        public const string DRAW_ITEM_BOTTOM_SEPARATOR = "DRAW_ITEM_BOTTOM_SEPARATOR";

        public const string FEEDITEMS = "FEEDITEMS";
        
        
        public const string FEEDNAME_STATUSUPDATES = "FEEDNAME_STATUSUPDATES";
        public const string FEEDNAME_CONTENTUPDATES = "FEEDNAME_CONTENTUPDATES";

        //Filter out these ids from the main feed, used when filtering out content feed from main updates when tabs are enabled
        public const string FILTEROUT_IDS = "FILTEROUT_IDS";

        /// <summary>
        /// Set to contain the FeedGetParams used to query for this feeditem
        /// </summary>
        public const string PARAMS_FROM_FEEDGETPARAMS = "PARAMS_FROM_FEEDGETPARAMS";

        /// <summary>
        /// For informing the status post widget that it displays 'All comments' tab, which means
        /// that its bound to display all comments.
        /// </summary>
        public const string ALL_COMMENTS_VIEW = "ALL_COMMENTS_VIEW";

        /// <summary>
        /// For informing the status post widget that it displays 'Recent Activities' tab, which means
        /// that its bound to display all comments.
        /// </summary>
        public const string PROFILE_ACTIVITIES_VIEW = "PROFILE_ACTIVITIES_VIEW";

        /// <summary>
        /// Used to control truncation at fullscreen level.
        /// </summary>
        public const string MINIMUM_CONTENT_LINES_NUMBER = "MINIMUM_CONTENT_LINES_NUMBER";

        /// <summary>
        /// Save update form location when redirecting off to profiles to get updates
        /// </summary>
        public const string UPDATE_LOCATION = "UPDATE_LOCATION";
        public const string POST_LOC_TYPE_UPDATE = "Update:";
        public const string POST_LOC_COMMUNITY = "Community:";

        /// <summary>
        /// Server provider might return the new post already written, in this case the provider will
        /// return it encoded as api/atom response as parameter with this name.
        /// 
        /// Client code saves this parameter in the FeedActivityData, which means it will clobber previous
        /// entry of this activity in the client's cache, and probably will be passed onto getParams under StdProp.FEEDITEMS
        /// </summary>
        public const string POST_RESULT_ENTRY = "POST_RESULT_ENTRY";

        public const string BOARD_OWNER_ACCOUNT_NAME = "BOARD_OWNER_ACCOUNT_NAME";

        public const string PROP_UPDATED_SINCE = "PROP_UPDATED_SINCE";
        public const string VIEW_INSTANCE_KEY = "VIEW_INSTANCE_KEY";

        /// <summary>
        /// These markers wrap a parameter index in activity text, so placeholder 0 is the open
        /// marker, then "0", then the close marker; formatSingleParamText builds exactly this
        /// shape.
        /// </summary>
        public const string OPEN_PH = "vmw__openparam__";

        public const string CLOSE_PH = "vmw__closeparam__";
    }

    /// <summary>
    /// An interface to a class that defines how to handle refreshing the feed ("Check for updates now", "See all"...)
    /// </summary>
    public class RefreshType
    {
        private readonly String _type;

        public override String ToString()
        {
            return _type;
        }

        /// <summary>
        /// Equality compares only the runtime subclass, so two EnsureUpdated instances with
        /// different intervals, or two RestoreState instances with different states, are equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return GetType().Equals(obj.GetType());
        }

        /// <summary>
        /// The hash uses the subclass name, which matches Equals because equal objects share a type
        /// and therefore a name.
        /// </summary>
        public override int GetHashCode()
        {
            return _type.GetHashCode();
        }

        /// <summary>
        /// The constructor is private, so only the nested sealed classes below can derive, and this
        /// fixes the set of refresh kinds.
        /// </summary>
        private RefreshType()
        {
            // The stored text is the subclass name, such as "Full", and ToString returns it.
            _type = GetType().Name;
        }

        /// <summary>
        /// Fetch all updates from Server
        /// </summary>
        public sealed class Full : RefreshType
        {
        }

        /// <summary>
        /// Fetch only on new updates after the newest update is in feed cache, together with enough older updates to
        /// fill that window.
        /// </summary>
        public sealed class NewUpdates : RefreshType
        {
        }

        /// <summary>
        /// Don't refresh, just fill the refreshStatechanged callback with the cached data.
        /// </summary>
        public sealed class None : RefreshType
        {
        }

        /// <summary>
        /// do 'full refresh' if feed was last updated from server more than 1 minute ago. Otherwise
        /// don't call server.
        /// </summary>
        public sealed class EnsureUpdated : RefreshType
        {
            public int IntervalInMinutes { get; private set; }

            public EnsureUpdated(int interval)
            {
                IntervalInMinutes = interval;
            }
        }

        /// <summary>
        /// Use this refresh type if control had cached its result, and should use the cached result on resume
        /// </summary>
        public sealed class RestoreState : RefreshType
        {
            private readonly Object _state;

            public RestoreState(Object state)
            {
                _state = state;
            }

            public Object getState()
            {
                return _state;
            }
        }
    }


    /// <summary>
    /// This class contains the params going to social provider to query for a given feed
    /// </summary>
    public class FeedGetParams
    {
        /// <summary>
        /// Fields are public and mutable; props starts as an empty bag so callers can add to it
        /// without a null check.
        /// </summary>
        public RefreshType refreshType;
        public string feedName;
        public String searchTerm;
        public long queryId;
        
        public IProperties props = new PropertyBag();
        public FeedGetParams(RefreshType refreshTypeP)
        {
            refreshType = refreshTypeP;
        }
    }

    public class FeedItemViewActionType 
    {
        public FeedItemViewActionType()
        {
        }

        /// <summary>
        /// These are reference-identity markers with no data, so compare them by reference; the
        /// public constructor lets new instances be made that never equal these.
        /// </summary>
        public static FeedItemViewActionType Toolbar = new FeedItemViewActionType();
        public static FeedItemViewActionType Menu = new FeedItemViewActionType();
        public static FeedItemViewActionType DrillDown = new FeedItemViewActionType();
        public static FeedItemViewActionType All = new FeedItemViewActionType();
    }

    public class Boolean3
    {
        /// <summary>
        /// Holds the display text only; booleanVal compares by reference, so only the three static
        /// instances behave as expected.
        /// </summary>
        private string _strDesc = null;

        public Boolean3(string strDesc)
        {
            _strDesc = strDesc;
        }

        public static readonly Boolean3 False = new Boolean3("False");
        public static readonly Boolean3 True = new Boolean3("True");
        public static readonly Boolean3 None = new Boolean3("None");

        /// <summary>
        /// Any instance other than True, including a newly constructed one, maps to false; only the
        /// None instance throws.
        /// </summary>
        public static bool booleanVal(Boolean3 b3)
        {
            if (b3 == None)
            {
                throw new System.InvalidOperationException("Cannot convert to false/true when state is Boolean3.None");
            }

            return b3 == True;
        }

        public override String ToString()
        {
            return _strDesc;
        }
    }

    /// <summary>
    /// A wrapper for the result returned from PeopleActivitiesProvider's query()* functions. It has a list of 
    /// ActivityEntry objects, and optional nextPage chunk that might contain argument to go to the next page.
    /// </summary>
    public class ActivityProviderResult
    {
        private readonly IWrappedList _list;
        private readonly PageArguments _nextPage;

        public IWrappedList getItems()
        {
            return _list;
        }

        public PageArguments getNextPage()
        {
            return _nextPage;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="list"> a list of FeedItemView. Can be empty - not null</param>
        /// <param name="nextPage"></param>
        public ActivityProviderResult(IWrappedList list, PageArguments nextPage)
        {
            _list = list;
            _nextPage = nextPage;
        }
    }

    /// <summary>
    /// An activity item has a number of prams that are appended to its text. For example
    ///
    /// "vmw__openparam__0vmw__closeparam__ experienced trouble with vmw__openparam__1vmw__closeparam__". 
    ///
    /// Now using activity params we can render 'Ron Doe experienced trouble with Office2010 package'. In MSFT
    /// world 'Ron Doe' is the author of this item. 'Office2010' is the package that is possibly displayed in the
    /// same widget as a link. (so it is click-able).
    ///
    /// An Activity params provider can supply a font and a color to this text.
    ///
    /// Activity param also supplies position - TOOLTIP, TOP or BOTTOM, this is some odd mark that is not needed
    /// if the activity param storage ensures it supplies these parameters right in the right order.
    /// </summary>
    public class ActivityParamsProviderTarget
    {
        public const string Tooltip = "Tooltip";
        public const string Bottom = "Bottom";
        public const string Top = "Top";
    }

    /// <summary>
    /// Represents different types of activities
    /// </summary>
    public class ActivityTypeConstants
    {
        public const string SharePoint = "SharePoint";

        public const string Documents = "Documents";
    }

    /// <summary>
    /// This class list the sub-fullscreens that this implementation supports. SocialDataApp switches the
    /// view to fullscreen activity with the appropriate data and widget type when the user taps on a link
    /// in an activity.
    /// </summary>
    public class FullScreenType
    {
        public FullScreenType()
        {
        }

        /// <summary>
        /// Selecting this type of fullscreen will cause the fullscreen widget to display the BusinessCardWidget 
        /// for the login user.
        /// </summary>
        public static FullScreenType FullBizcard = new FullScreenType();

        /// <summary>
        /// Selecting this type of fullscreen will cause the fullscreen widget to display the FeedCommunitiesView 
        /// for the login user.
        /// </summary>
        public static FullScreenType CommunityUpdates = new FullScreenType();

        public static FullScreenType AllComments = new FullScreenType();
    }

    public class PConst
    {
        public static string TAG_DIV = "div";
        public static string TAG_P = "p";
        public static string TAG_SPAN = "span";
        public static string TAG_ANCHOR = "a";
        public static string TAG_BR = "br";
        public static string ATTR_HREF = "href";
        public static string USER_NAME = "username";
        public static string TEXT = "text";
        public static string CONTEXT = "context";
        public static string LINK_INDEX = "linkindex";
    }

    /// <summary>
    /// An activity template parameter might possible be a link of a certain type. For example
    /// an Activity Template of 'John Doe added {0}' for adding a doc to a community might supply a text and
    /// params 'John Doe' and 'doc.pdf'. Knowing that the first text is a Person, with account name 'jdoe'
    /// and the second is a document stored under /Shared Documents/Documents/my.doc provides additional
    /// richness to the UI - it can provide links to follow these items in fullscreen mode.
    /// 
    /// So if the doc.pdf is displayed as a hyperlink, and the user taps on it she will get a detailed 
    /// document view full screen.
    /// </summary>
    public class LinkType
    {
        public LinkType()
        {
        }

        /// <summary>
        /// this link refers to a person, it contain a person account to allow the application to follow the link, when the
        /// user click on the link.
        /// </summary>
        public static LinkType Person = new LinkType();
        /// <summary>
        /// Refers to a document, its uri contain the full URL in SP.
        /// </summary>
        public static LinkType Document = new LinkType();
        public static LinkType Folder = new LinkType();
        /// <summary>
        /// Refers to a community, its uri contain its name.
        /// </summary>
        public static LinkType Community = new LinkType();
        public static LinkType Web = new LinkType();
        public static LinkType None = new LinkType();
    }

    public class PeopleUtils
    {
        /// <summary>
        /// Parse profile link to extract the user name portion of it
        /// </summary>
        /// <param name="profileUri"></param>
        /// <returns></returns>
        public static String getUserName(String profileUri)
        {
            if (String.IsNullOrEmpty(profileUri))
            {
                // Both null and empty input yield null, which is the same result as a link with no
                // account name.
                return null;
            }

            // The match is case-sensitive and takes everything after the key, so any later query
            // parameters become part of the name. For example "person.aspx?accountname=a%5Cb"
            // gives "a\b".
            int ix = profileUri.IndexOf("accountname=");

            if (ix == -1)
            {
                return null;
            }

            String username = profileUri.Substring(ix + "accountname=".Length);

            return HttpUtility.UrlDecode(username);
        }

        public static bool isProfileUrl(String url)
        {
            // The check is case-insensitive and only looks for the substring, so any URL
            // containing it counts.
            return url != null && url.ToLowerInvariant().Contains("person.aspx");
        }

        /// <summary>
        /// textTemplate is something like '{0}added a photo ("{1}") to the {2} community'.
        /// actParams is the array of parameter to appear in the template: [{0}, {1}, {2}].
        /// This function builds another array, where these {} place holders are substituted by
        /// the actParams's texts.
        /// </summary>
        /// <param name="textTemplate"></param>
        /// <param name="actParams"></param>
        /// <returns></returns>
        public static String formatParamText(
            String textTemplate, 
            IActivityParam[] actParams)
        {

            String template = textTemplate;
            for (int i = 0; i < actParams.Length; i++)
            {
                IActivityParam actParam = actParams[i];
                String text = actParam.getText();

                template =
                    formatSingleParamText(i, text, template, out _);
            }

            return template;
        }

        private static String formatSingleParamText(
            int index,
            String text,
            String textTemplate,
            out int indexOfPlaceHolder)
        {
            String placeHolder =
                ActivityConsts.OPEN_PH +
                index +
                ActivityConsts.CLOSE_PH;
            indexOfPlaceHolder = textTemplate.IndexOf(placeHolder);

            // Returning the template unchanged here lets templates omit some parameters without
            // error.
            if (indexOfPlaceHolder == -1)
                return textTemplate;

            String t1 = textTemplate.Substring(0, indexOfPlaceHolder);
            String t2 = textTemplate.Substring(indexOfPlaceHolder + placeHolder.Length);

            // A null text is added as an empty string, so the placeholder simply disappears.
            return t1 + text + t2;
        }
    }
    
    /// <summary>
    /// A simple Implementation to FeedItemView. Use this class whenever you don't need to override it with
    /// your own methods.
    /// </summary>
    public class SimpleFeedItemView : IFeedItemView
  {
    protected String _strActivityType;
    protected String _templateText;
    protected IActivityParam[] _activityParams;
    protected String _iconName;
    protected String _parentId;
    protected String[] _childrenIds;

    protected IWrappedList _actions;

    protected IFullScreenScroller _fsScroller;

    protected IActionsInfo _actionsInfo;

    protected IFeedItemView _dlgt = null;

    protected PropertyBag _props;


    #region Constructor

    /// <summary>
    /// With a delegate, every getter, property call, Equals and hash goes to it, and the local
    /// fields stay unset.
    /// </summary>
    public SimpleFeedItemView(IFeedItemView feedViewDelegate)
    {
      _dlgt = feedViewDelegate;
    }

    /// <summary>
    /// use this constructor if you are not going to override the actions behavior.
    /// </summary>
    public SimpleFeedItemView(
      String strActivityType,
      String templateText,
      IActivityParam[] activityParams,
      String iconName
      )
      : this(
        strActivityType,
        templateText,
        activityParams,
        iconName,
        null,
        null,
        null,
        null,
        null)
    {
    }

    public SimpleFeedItemView(
      String strActivityType,
      String templateText,
      IActivityParam[] activityParams,
      String iconName,
      String parentId,
      String[] childrenIds,
      IWrappedList actions,
      IFullScreenScroller fsScroller,
      IActionsInfo actionsInfo
      )
    {
      _strActivityType = strActivityType;
      _templateText = templateText;
      _activityParams = activityParams;
      _iconName = iconName;
      _parentId = parentId;
      _childrenIds = childrenIds;

      _actions = actions;
      _fsScroller = fsScroller;
      _actionsInfo = actionsInfo;
    }

    #endregion

    #region IFeedItemView Members

    public virtual String getActivityType()
    {
        return _dlgt != null ?
            _dlgt.getActivityType() :
            _strActivityType;
    }

    public virtual String getTemplateText()
    {
        return _dlgt != null ?
            _dlgt.getTemplateText() :
            _templateText;
    }

    public virtual IActivityParam[] getActivityParams()
    {
      return _dlgt != null ?
        _dlgt.getActivityParams() :
        _activityParams;
    }

    public virtual String getIconName()
    {
      if (_dlgt != null)
      {
        return _dlgt.getIconName();
      }

      return _iconName;
    }

    public virtual String getParentId()
    {
        return _dlgt != null ?
            _dlgt.getParentId() :
            _parentId;
    }

    public virtual String[] getChildrenIds()
    {
        return _dlgt != null ?
            _dlgt.getChildrenIds() :
            _childrenIds;
    }

    public virtual IWrappedList getActions(
        IFullScreenScroller fsScroller,
        IActionsControl actionsControl,
        FeedItemViewActionType actionType,
        object uiParent,
        object uiTopParent,
        object containerCallbackInterface)
    {
      return _dlgt != null ?
          _dlgt.getActions(
            fsScroller,
            actionsControl,
            actionType,
            uiParent,
            uiTopParent,
            containerCallbackInterface) :
          _actions;
    }

    public virtual IFullScreenScroller getFullScreenScroller()
    {
        return _dlgt != null ?
            _dlgt.getFullScreenScroller() :
            _fsScroller;
    }

    public virtual IActionsInfo getActionsInfo()
    {
      return _dlgt != null ?
        _dlgt.getActionsInfo() :
        _actionsInfo;
    }

    public override int GetHashCode()
    {
      return internalHashCode();
    }

    /// <summary>
    /// Only activity type, template and parent id feed the hash, the same three fields that
    /// internalEquals compares; change both together. Each step multiplies by 31, so with all three
    /// null the result is 29791.
    /// </summary>
    protected virtual int internalHashCode()
    {
      if (_dlgt != null)
      {
        return _dlgt.GetHashCode();
      }


      int prime = 31;
      int result = 1;
      result = prime * result + ((_strActivityType == null) ? 0 : _strActivityType.GetHashCode());
      result = prime * result + ((_templateText == null) ? 0 : _templateText.GetHashCode());
      result = prime * result + ((_parentId == null) ? 0 : _parentId.GetHashCode());

      return result;
    }

    public override bool Equals(object obj)
    {
      return internalEquals(obj);
    }

    public override String ToString()
    {
      return internalToString();
    }

    protected virtual String internalToString()
    {
      return base.ToString();
    }

    protected virtual bool internalEquals(object obj)
    {
      if (_dlgt != null)
      {
        return _dlgt.Equals(obj);
      }

      if (this == obj)
        return true;
      if (obj == null)
        return false;
      // when an inherited class calls up internalEquals - do this check
      if (GetType() != obj.GetType())
        return false;
      SimpleFeedItemView other = (SimpleFeedItemView)obj;
      // The other side is read through its getters, so if it wraps a delegate its delegate's
      // values are what get compared.
      return _strActivityType == other.getActivityType() &&
        _templateText == other.getTemplateText() &&
        _parentId == other.getParentId();
    }


    #endregion

    #region IProperties
    public String[] getPropertyNames()
    {
      if (_dlgt != null)
      {
        return _dlgt.getPropertyNames();
      }

      // The bag is created lazily on the first set; reads before that return an empty array, null
      // or false.
      if (_props == null)
      {
        return new string[0];

      }

      return _props.getPropertyNames();
    }

    public Object getProperty(String propertyName)
    {
      if (_dlgt != null)
      {
        return _dlgt.getProperty(propertyName);
      }

      if (_props == null)
      {
        return null;
      }

      return _props.getProperty(propertyName);
    }

    public IProperties setProperty(String propertyName, Object value)
    {
      if (_dlgt != null)
      {
        _dlgt.setProperty(
          propertyName,
          value);
        return this;
      }

      if (_props == null)
        _props = new PropertyBag();

      _props.setProperty(
        propertyName,
        value);
      return this;
    }

    public IProperties addPropertySource(IProperties source)
    {
      if (_dlgt != null)
      {
        _dlgt.addPropertySource(source);
        return this;
      }

      if (_props == null)
        _props = new PropertyBag();
      _props.addPropertySource(source);
      return this;
    }

    /// <summary>
    /// Equivalent to calling Utils.getString().
    /// It will return null if the specified property is not
    /// a string or if it isn't set at all.
    /// </summary>
    /// <param name="propertyName">propertyName - the name of the requested property.</param>
    /// <returns></returns>
    public String getString(String propertyName)
    {
      if (_dlgt != null)
      {
        return _dlgt.getString(propertyName);
      }

      if (_props == null)
      {
        return null;
      }

      return _props.getString(propertyName);
    }
    public bool isTrue(String propertyName)
    {
      if (_dlgt != null)
      {
        return _dlgt.isTrue(propertyName);
      }

      if (_props == null)
      {
        return false;
      }

      return _props.isTrue(propertyName);
    }

    #endregion
  }
}
