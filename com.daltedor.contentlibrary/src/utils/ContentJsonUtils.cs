/*
 * Turns field definitions, Office 365 groups, team channels and content nodes into small JSON
 * objects made by ExtJson. Each single-object method fills a new object with fixed keys. The array
 * overloads map each element through it with Coll.ConvertAll. Non-string values such as types are
 * turned into text by adding an empty string.
 */
namespace com.daltedor.contentlibrary.utils {

using System;
using System.Collections.Generic;
using metadata;
using ExtJson = com.daltedor.utils.ExtJson;
using IOffice365Group = com.daltedor.social.IOffice365Group;
using IOffice365TeamChannel = com.daltedor.social.IOffice365TeamChannel;
using VFQueryFieldDefinition = com.daltedor.contentlibrary.sharepoint.VFQueryFieldDefinition;

public static class ContentJsonUtils {

    public static IDictionary<String , Object> toSimpleJson(this FieldDefinition def) {
        IDictionary<String , Object> json = ExtJson.CreateJsonObj();
        json["id"] = def.getName();
        json["name"] = def.getDisplayName();
        // Adding String.Empty gives the text form of the type, and an empty string for null.
        json["type"] = def.getFieldType() + String.Empty;
        // Only a VFQueryFieldDefinition reports a real flag. All other definitions get "False",
        // written as a string like the bool's own text.
        json["isMulti"] = def is VFQueryFieldDefinition ? ((VFQueryFieldDefinition) def).isMulti().ToString() : Boolean.FalseString;
        return json;
    }

    public static Object[] toSimpleJson(this FieldDefinition[] that) {
        return com.daltedor.utils.Coll.ConvertAll(that , def => toSimpleJson(def));
    }

    public static IDictionary<String , Object> toSimpleJson(this IOffice365Group group) {
        IDictionary<String , Object> json = ExtJson.CreateJsonObj();
        json["id"] = group.getId();
        json["name"] = group.getDisplayName();
        return json;
    }

    public static Object[] toSimpleJson(this IOffice365Group[] groups) {
        return com.daltedor.utils.Coll.ConvertAll(groups , group => toSimpleJson(group));
    }

    public static IDictionary<String , Object> toSimpleJson(this IOffice365TeamChannel channel) {
        IDictionary<String , Object> json = ExtJson.CreateJsonObj();
        // The channel must have a team, whose id and name are read separately.
        json["teamId"] = channel.getTeam().getId();
        json["teamName"] = channel.getTeam().getDisplayName();
        json["id"] = channel.getId();
        json["displayName"] = channel.getDisplayName();
        json["type"] = channel.getMembershipType() + String.Empty;
        return json;
    }

    /// <summary>
    /// Serializes the object built by the ContentNode overload below.
    /// </summary>
    public static String toSimpleJsonString(this ContentNode document , String optTitle) {
        return ExtJson.toJsonString(toSimpleJson(document , optTitle));
    }

    public static IDictionary<String , Object> toSimpleJson(this ContentNode item , String optTitle) {
        IDictionary<String , Object> info = ExtJson.CreateJsonObj();
        info["itemListid"] = item.getId();
        info["itemName"] = item.getName();
        // Without a title, the name minus its extension is used. Example: "Report.docx" gives
        // "Report".
        info["itemTitle"] = optTitle ?? System.IO.Path.GetFileNameWithoutExtension(item.getName());
        // The site, library and parent must all be present; the site and library are cast to
        // ContentNode to read their URL and name.
        info["siteUrl"] = ((ContentNode) item.getSite()).getUrl();
        info["libraryName"] = ((ContentNode) item.getLibrary()).getName();
        info["folderPath"] = item.getParent().getPath();
        info["itemGuid"] = item.getString("document.UnqiueId");
        // itemExt is present only for documents, taken from their icon.
        if(item is Document)
            info["itemExt"] = ((Document) item).getIcon();
        return info;
    }

    public static Object[] toSimpleJson(this IOffice365TeamChannel[] channels) {
        return com.daltedor.utils.Coll.ConvertAll(channels , channel => toSimpleJson(channel));
    }
}
}
