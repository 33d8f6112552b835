/*
 * Declares an internal set of numbered document template kinds and a read-only interface that
 * exposes one document or folder record's properties, its metadata table and a Boolean read call.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Xml;

using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.utils;
using com.daltedor.utils.validation;

using com.daltedor.sharepoint.services;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// The values skip 6 and 7, so Visio is 8 rather than the next number after ExcelForms; Invalid
    /// is 0, the default of any unassigned field of this type.
    /// </summary>
    internal enum DocumentTemplateType
    {
        Invalid = 0x0,
        Word = 0x1,
        Excel = 0x2,
        PowerPoint = 0x3,
        OneNote = 0x4,
        ExcelForms = 0x5,
        Visio = 0x8,
    }

    public interface IDocumentReader
    {

        String CheckedOutUser { get; }

        String CheckinComment { get; }

        String ContentType { get; }

        String ContentTypeId { get; }

        String CreatedBy { get; }

        DateTime Created { get; }

        String DocIcon { get; }

        /// <summary>
        /// FileSize is a long, so sizes beyond the int range fit.
        /// </summary>
        long FileSize { get; }

        int Id { get; }

        Boolean IsCheckedoutToLocal { get; }

        Boolean IsDirectory { get; }

        String ModerationComments { get; }

        String ModerationStatus { get; }

        DateTime Modified { get; }

        String ModifiedBy { get; }

        String Name { get; }


        double Rating { get; }

        String RelativeUrl { get; }

        String Title { get; }

        String UniqueId { get; }

        String Version { get; }

        /// <summary>
        /// A non-generic Hashtable is returned, so keys and values come back as object and need
        /// casts.
        /// </summary>
        Hashtable GetMetadata();

        Boolean read();
    }


}
