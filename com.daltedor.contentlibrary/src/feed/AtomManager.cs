/*
 * Sets up the feed reader for Atom, where entries are the nodes matched by //atom:entry with atom
 * bound to the Atom namespace. The string constants name entry properties to read from each
 * FeedItem, whose lookups lowercase keys, so the constants' casing does not matter.
 */
using System;

namespace com.daltedor.contentlibrary.feed
{
    public class AtomManager: FeedManager {
        /// <summary>
        /// ParentId alone is const, so its value is copied into calling code at compile time; the
        /// other names are read at run time.
        /// </summary>
        public const String ParentId = "ParentId";
        public static readonly String ActivityType = "ActivityType";
        public static readonly String AuthorAccountName = "AuthorAccountName";
        public static readonly String AuthorEmail = "AuthorEmail";
        public static readonly String AuthorId = "AuthorId";
        public static readonly String AuthorName = "AuthorName";
        public static readonly String AuthorPicture = "AuthorPicture";
        public static readonly String AuthorType = "AuthorType";
        public static readonly String AuthorUri = "AuthorUri";
        public static readonly String Content = "Content";
        public static readonly String DateOnly = "DateOnly";
        public static readonly String Id = "Id";
        public static readonly String Link2Title = "Link2Title";
        public static readonly String Link2Uri = "Link2Uri";
        public static readonly String LinkTitle = "LinkTitle";
        public static readonly String LinkUri = "LinkUri";
        public static readonly String Name = "Name";
        public static readonly String Published = "Published";
        public static readonly String Size = "Size";
        public static readonly String Summary = "Summary";
        public static readonly String Template = "Template";
        public static readonly String Title = "Title";
        public static readonly String Updated = "Updated";
        public static readonly String Value = "Value";

        public AtomManager(): base("//atom:entry") {
            // Must be registered before any read, since SelectNodes throws on the undefined atom
            // prefix otherwise.
            addNamespace("atom", "http://www.w3.org/2005/Atom");        
        }        
    }
}
