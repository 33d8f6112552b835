/*
 * Defines a fixed set of named content library error kinds, turns an exception's HTTP status into
 * one of them, and builds ContentLibraryException objects that carry that kind. Each kind is a
 * static readonly instance, and the constructor is private, so no other instances can exist and
 * kinds can be compared by reference. ToString gives back the kind's name. Callers either pick a
 * kind directly or get one from getError, then call one of the create overloads, all of which end
 * in the two-argument one.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.utils;
using com.daltedor.sharepoint.services;

namespace com.daltedor.contentlibrary {
    public class ContentLibraryError {

        public static readonly ContentLibraryError MustFillOutRequiredProperties = new ContentLibraryError("MustFillOutRequiredProperties");
        public static readonly ContentLibraryError UsernameOrPasswordIncorrect = new ContentLibraryError("UsernameOrPasswordIncorrect");
        public static readonly ContentLibraryError Forbidden = new ContentLibraryError("Forbidden");
        public static readonly ContentLibraryError Unknown = new ContentLibraryError("Unknown");
        public static readonly ContentLibraryError InvalidPath = new ContentLibraryError("InvalidPath");
        public static readonly ContentLibraryError VersionNotSupported = new ContentLibraryError("VersionNotSupported");
        public static readonly ContentLibraryError ItemExists = new ContentLibraryError("ItemExists");
        public static readonly ContentLibraryError ItemNotFound = new ContentLibraryError("ItemNotFound");
        public static readonly ContentLibraryError MaximumRequestLengthExceeded = new ContentLibraryError("MaximumRequestLengthExceeded");
        public static readonly ContentLibraryError CannotUseIntegratedSecurity = new ContentLibraryError("CannotUseIntegratedSecurity");
        public static readonly ContentLibraryError ServiceUnavaliable = new ContentLibraryError("ServiceUnavaliable");
        public static readonly ContentLibraryError ItemLockedByOtherUser = new ContentLibraryError("ItemLockedByOtherUser");
        public static readonly ContentLibraryError ListDataValidationFailed = new ContentLibraryError("ListDataValidationFailed");
        public static readonly ContentLibraryError ItemLockedForEdit = new ContentLibraryError("ItemLockedForEdit");
        public static readonly ContentLibraryError PendingForApproval = new ContentLibraryError("PendingForApproval");
        public static readonly ContentLibraryError ServerValidationError = new ContentLibraryError("ServerValidationError");

        string _name;

        /// <summary>
        /// No access modifier makes this constructor private, so the static fields above are the
        /// only instances.
        /// </summary>
        ContentLibraryError(string name) {
            _name = name;
        }

        public override string ToString() {
            return _name;
        }

        /// <summary>
        /// Reads the status code from the exception through NetExceptionUtils.getStatusCode and
        /// maps it, so a 401 gives UsernameOrPasswordIncorrect and a 409 Conflict gives ItemExists.
        /// Any status not listed, such as 500, gives Unknown.
        /// </summary>
        public static ContentLibraryError getError(Exception e) {
            switch (NetExceptionUtils.getStatusCode(e)) {
                case System.Net.HttpStatusCode.Unauthorized:
                    return UsernameOrPasswordIncorrect;
                case System.Net.HttpStatusCode.Forbidden:
                    return Forbidden;
                case System.Net.HttpStatusCode.NotFound:
                    return ItemNotFound;
                case System.Net.HttpStatusCode.ServiceUnavailable:
                    return ServiceUnavaliable;
                case System.Net.HttpStatusCode.Conflict:
                    return ItemExists;
                default:
                    return Unknown;
            }
        }

        public ContentLibraryException create() {
            // The cast is needed because a bare null would match both the string and the Exception
            // overloads, and the call would not compile.
            return create((string)null);
        }

        public ContentLibraryException create(String msg) {
            return create(msg, null);
        }

        public ContentLibraryException create(Exception inner) {
            return create(null, inner);
        }

        /// <summary>
        /// Passes this instance as the error kind, together with the message and inner exception,
        /// either of which may be null.
        /// </summary>
        public ContentLibraryException create(String msg, Exception inner) {
            return new ContentLibraryException(this, msg, inner);
        }
    }
}
