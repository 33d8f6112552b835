/*
 * Holds the localized strings for the Yammer tab; the static constructor has NLS fill each public
 * static field from the messages bundle entry whose key matches the field's name.
 */
namespace com.daltedor.sharepoint.sidebar.yammer;

using System;
using System.Runtime;

using IKVM.Attributes;
using IKVM.Runtime;
using Runtime = global::IKVM.Runtime;


public class Messages : global::org.eclipse.osgi.util.NLS
{
    private const String BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.yammer.messages";

    public static String Yammer;

    public static String YammerTab_MyFeed;

    public static String YammerTab_AllNetwork;

    public static String YammerTab_Groups;

    static Messages()
    {
        global::org.eclipse.osgi.util.NLS.initializeMessages("com.daltedor.sharepoint.sidebar.yammer.messages", global::ikvm.@internal.ClassLiteral<Messages>.Value);
    }

    private Messages()
    {
    }
}
