/*
 * Combines several UserProperties sources into one profile, read in a fixed precedence order. The
 * constructor copies and sorts the sources by ascending priority, with the newer creation time
 * first within a priority. It then drops each source whose type and priority match the one just
 * before it. Single-value lookups walk the sorted sources and return the first match. Counts add
 * values from every source, and activities are gathered from all sources and sorted newest first.
 * merge builds a new profile from both profiles' sources, so the same ordering and duplicate rules
 * apply to the result.
 */
namespace com.daltedor.contentlibrary {

using System;
using System.Collections.Generic;

public class UserProfile2 {

    /// <summary>
    /// Sorted and deduplicated in the constructor. Index 0 is the highest-precedence source, which
    /// ToString uses.
    /// </summary>
    private readonly UserProperties[] _props;

    public UserProfile2(UserProperties prop) : this(new UserProperties[] {prop}) { }

    /// <summary>
    /// Converting to UTC puts local and UTC creation times on one scale before they are compared.
    /// </summary>
    private static System.DateTime ToUniversalTime(UserProperties props) {
        return ((System.DateTime) props.getCreationTime()).ToUniversalTime();
    }

    public UserProfile2(UserProperties[] props) {
        // Sorting a clone leaves the caller's array in its original order.
        UserProperties[] sortedProps = (UserProperties[]) props.Clone();
        // Lower priority numbers come first; ties put the newer source first. Example: (p2), (p1,
        // old), (p1, new) sorts to (p1, new), (p1, old), (p2).
        System.Array.Sort(sortedProps , (x , y) => x.getPriority() - y.getPriority() != 0 ? x.getPriority() - y.getPriority() : ToUniversalTime(y).CompareTo(ToUniversalTime(x)));
        bool hasDups = false;
        // Only a quick check for one adjacent duplicate; the rebuild below is skipped when there
        // is none.
        for(int i = 0; i < sortedProps.Length; ++i) {
            if(sortedProps.Length <= i + 1)
                continue;
            if(IsSamePropertiesType(sortedProps[i] , sortedProps[i + 1])) {
                hasDups = true;
                break;
            }
        }
        if(hasDups) {
            // Capacity is Length - 1 because at least one entry is known to be dropped.
            List<UserProperties> l = new List<UserProperties>(sortedProps.Length - 1);
            for(int i = 0; i < sortedProps.Length; ++i) {
                l.Add(sortedProps[i]);
                // Skips the run of following entries that match, so each kept source is the first,
                // newest one of its run. Example: [A p1 new, A p1 old, B p2] becomes [A p1 new, B
                // p2].
                while(sortedProps.Length > i + 1 && IsSamePropertiesType(sortedProps[i] , sortedProps[i + 1]))
                    ++i;
            }
            sortedProps = l.ToArray();
        }
        _props = sortedProps;
    }

    /// <summary>
    /// Two sources count as duplicates only if they have the same runtime type and the same
    /// priority.
    /// </summary>
    private static bool IsSamePropertiesType(UserProperties prop1 , UserProperties prop2) {
        bool ret = prop1.GetType() == prop2.GetType();
        if(!ret)
            return false;
        return prop1.getPriority() == prop2.getPriority();
    }

    /// <summary>
    /// Only sources that are UserProfile instances are resolved; the others are left as they are.
    /// </summary>
    public void resolve() {
        foreach(UserProperties prop in _props)
            if(prop is UserProfile)
                ((UserProfile)prop).resolve();
    }

    public override String ToString() {
        // An empty source array makes this throw IndexOutOfRangeException.
        return _props[0].ToString();
    }

    public String getAccountName() {
        return getSimpleStringProperty("AccountName");
    }

    public String getDepartment() {
        return getSimpleStringProperty("Department");
    }

    public String getDisplayName() {
        return getSimpleStringProperty("DisplayName");
    }

    public String getEMail() {
        return getSimpleStringProperty("email");
    }

    public String getFirstName() {
        return getSimpleStringProperty("FirstName");
    }

    public String getJobTitle() {
        return getSimpleStringProperty("JobTitle");
    }

    /// <summary>
    /// Example: "Engineer" and "Sales" give "Engineer, Sales". With only one of them, that one is
    /// returned. With neither, the empty jobTitle is returned, so the result is never null.
    /// </summary>
    public String getJobTitleAndDepartment() {
        String jobTitle = getJobTitle() ?? System.String.Empty;
        String department = getDepartment() ?? System.String.Empty;
        bool wantJob = com.daltedor.utils.CultureUtils.NotEmpty(jobTitle);
        bool wantDepartment = com.daltedor.utils.CultureUtils.NotEmpty(department);
        if(wantJob && wantDepartment)
            return System.String.Format("{0}, {1}" , jobTitle , department);
        return wantDepartment ? department : jobTitle;
    }

    public String getMobilePhone() {
        return getSimpleStringProperty("MobilePhone");
    }

    /// <summary>
    /// Returns the property from the first source in precedence order that has it, or null if none
    /// does.
    /// </summary>
    public UserProperty getProperty(String name) {
        foreach(UserProperties prop in _props) {
            UserProperty ret = prop.getUserProperty(name);
            if(ret != null)
                return ret;
        }
        return null;
    }

    /// <summary>
    /// Uses the same precedence walk as getProperty, but returns the source that supplies the
    /// property.
    /// </summary>
    public UserProperties getPropertySource(String name) {
        foreach(UserProperties prop in _props)
            if(prop.getUserProperty(name) != null)
                return prop;
        return null;
    }

    /// <summary>
    /// Returns a copy, so callers cannot reorder or replace the profile's sources.
    /// </summary>
    public UserProperties[] getPropertySources() {
        return (UserProperties[]) _props.Clone();
    }

    public String getSipAddress() {
        return getSimpleStringProperty("SipAddress");
    }

    /// <summary>
    /// Only ContentUserProperties sources can supply a site. A source whose site is null is passed
    /// over for the next one.
    /// </summary>
    public virtual ContentSite getSite() {
        foreach(UserProperties prop in _props) {
            if(!(prop is ContentUserProperties))
                continue;
            ContentSite site = ((ContentUserProperties)prop).getSite();
            if(site != null)
                return site;
        }
        return null;
    }

    public String getStatus() {
        return getSimpleStringProperty("SPS-StatusNotes");
    }

    public String getUserId() {
        return getSimpleStringProperty("UserId");
    }

    public String getWorkPhone() {
        return getSimpleStringProperty("WorkPhone");
    }

    /// <summary>
    /// Date and StringArray properties yield null. Any other type is cast directly to String.
    /// </summary>
    private String getSimpleStringProperty(String name) {
        UserProperty prop = getProperty(name);
        if(prop == null || prop.getType() == UserPropertyType.Date || prop.getType() == UserPropertyType.StringArray)
            return null;
        return (String) prop.getValue();
    }

    /// <summary>
    /// Unlike getProperty, this gathers activities from every source, not just the first, then
    /// sorts them by descending date so index 0 is the newest.
    /// </summary>
    public obvaro.data.IActivity[] getActivities() {
        List<obvaro.data.IActivity> l = new List<obvaro.data.IActivity>();
        foreach(UserProperties prop in _props) {
            UserProperty p = prop.getUserProperty("Activities");
            if(p != null)
                l.AddRange((obvaro.data.IActivity[]) p.getValue());
        }
        l.Sort((x , y) => ((DateTime) y.getDate()).CompareTo((DateTime) x.getDate()));
        return l.ToArray();
    }

    public Double getRecentActivityCount() {
        return getCount("RecentActivityCount");
    }

    public Double getDocumentsActivityCount() {
        return getCount("DocumentsActivityCount");
    }

    /// <summary>
    /// Relies on getActivities returning the newest activity first.
    /// </summary>
    public obvaro.data.IActivity getLastActivity() {
        obvaro.data.IActivity[] activities = getActivities();
        return activities.Length > 0 ? activities[0] : null;
    }

    public Object getOutlookPicture() {
        UserProperty prop = getProperty("OutlookPicture");
        return prop == null ? null : prop.getValue();
    }

    /// <summary>
    /// Null when no source has any activities.
    /// </summary>
    public Object getDate() {
        obvaro.data.IActivity act = getLastActivity();
        return act != null ? act.getDate() : null;
    }

    /// <summary>
    /// The concatenation order does not set precedence, because the new profile's constructor
    /// re-sorts and deduplicates the combined sources.
    /// </summary>
    public static UserProfile2 merge(UserProfile2 s1, UserProfile2 s2) {
        if(s1 == null)
            return s2;
        if(s2 == null)
            return s1;
        UserProperties[] props1 = s1.getPropertySources() , props2 = s2.getPropertySources();
        UserProperties[] props3 = new UserProperties[props1.Length + props2.Length];
        System.Array.Copy(props1 , props3 , props1.Length);
        System.Array.Copy(props2 , 0 , props3 , props1.Length , props2.Length);
        return new UserProfile2(props3);
    }

    /// <summary>
    /// Sums the value from every source that has it, parsing each string with InvParseDouble.
    /// Example: "3" and "4.5" give 7.5. The result is 0 when no source has the property.
    /// </summary>
    private Double getCount(String name) {
        Double ret = 0D;
        foreach(UserProperties prop in _props) {
            UserProperty p = prop.getUserProperty(name);
            if(p != null)
                ret += com.daltedor.utils.CultureUtils.InvParseDouble((String) p.getValue());
        }
        return ret;
    }
}
}
