/*
 * Holds the metadata of one document version: its label, URL, creation time, author, size,
 * comments and whether it is current. Both public constructors chain to a private one. That
 * constructor stores the common fields and parses the label into major and minor numbers. The two
 * public constructors differ only in how the author is given: as a plain name, or as a UserInfo
 * whose account name is copied. The first-version flag is the only value changed after
 * construction, through setFirstVersion.
 */
using System;

namespace com.daltedor.contentlibrary {
using CultureUtils = com.daltedor.utils.CultureUtils;

public class VersionInfo {
    private string _version;
    private string _url;
    private string _created;
    private UserInfo _createdBy;
    private string _createdByName;
    private long _size;
    private string _comments;
    private bool _isCurrentVersion;
    private int _major;
    private int _minor;
    private bool _isFirstVersion;

    /// <summary>
    /// Only the name is kept here, so getCreatedBy returns null for versions built this way.
    /// </summary>
    public VersionInfo(string version , string url , string created , string createdByName , long size , string comments , bool isCurrent)
        : this(version , url , created , size , comments , isCurrent) {
        _createdByName = createdByName;
    }

    public VersionInfo(string version , string url , string created , UserInfo createdBy , long size , string comments , bool isCurrent)
        : this(version , url , created , size , comments , isCurrent) {
        _createdBy = createdBy;
        // With a null createdBy, both the user and the name stay null.
        if(createdBy != null)
            _createdByName = createdBy.getAccountName();
    }

    /// <summary>
    /// version must not be null, because it is split below.
    /// </summary>
    private VersionInfo(string version , string url , string created , long size , string comments , bool isCurrent) {
        _version = version;
        _isCurrentVersion = isCurrent;
        _url = url;
        _created = created;
        _size = size;
        _comments = comments;
        // Splits into at most two parts at the first dot. Example: "3.12" gives major 3 and minor
        // 12, and "3" gives minor 0.
        string[] versionParts = version.Split(new char[] { '.' } , 2);
        _major = CultureUtils.InvParseInt(versionParts[0]);
        _minor = versionParts.Length > 1 ? CultureUtils.InvParseInt(versionParts[1]) : 0;

    }

    public int getMajorVersion() {
        return _major;
    }

    public int getMinorVersion() {
        return _minor;
    }

    public string getVersion() {
        return _version;
    }

    public string getUrl() {
        return _url;
    }

    public string getCreated() {
        return _created;
    }

    public UserInfo getCreatedBy() {
        return _createdBy;
    }

    public string getComments() {
        return _comments;
    }

    public long getSize() {
        return _size;
    }

    public bool isCurrentVersion() {
        return _isCurrentVersion;
    }

    public String getCreatedByUserName() {
        return _createdByName;
    }

    public bool isFirstVersion() {
        return _isFirstVersion;
    }

    public void setFirstVersion(bool isFirstVersion) {
        _isFirstVersion = isFirstVersion;
    }
}
}
