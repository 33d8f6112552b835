/*
 * Connection string builder that accepts only a fixed set of keywords. Every read, write, lookup
 * and removal first maps the keyword case-insensitively to one of four canonical names, so aliases
 * such as "User ID" or "Integrated Security" reach the same entry in the base builder. A missing
 * key reads as an empty string. An unknown keyword throws from the indexer, ContainsKey and
 * Remove, while TryGetValue looks it up under its own name. Typed properties for site, user name,
 * password and integrated security all go through the indexer.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using com.daltedor.utils.Properties;

namespace com.daltedor.utils {
    [DefaultProperty(SITE)]
    public class ConnectionStringBuilder : DbConnectionStringBuilder {
        protected const string SITE = "Site";
        protected const string INTEGRATED_SECURITY = "IntegratedSecurity";

        protected const string USERNAME = "Username";
        protected const string PASSWORD = "Password";

        /// <summary>
        /// Maps each accepted spelling, ignoring case, to its canonical keyword; canonical names
        /// map to themselves so they pass through MapKeyword unchanged.
        /// </summary>
        protected static Hashtable _keywords;

        static ConnectionStringBuilder() {
            _keywords = new Hashtable(StringComparer.OrdinalIgnoreCase) {
                [SITE] = SITE,
                [USERNAME] = USERNAME,
                [PASSWORD] = PASSWORD,

                ["User"] = USERNAME,
                ["User ID"] = USERNAME,

                [INTEGRATED_SECURITY] = INTEGRATED_SECURITY,
                ["Integrated Security"] = INTEGRATED_SECURITY,
                ["Integrated_Security"] = INTEGRATED_SECURITY,
            };
        }

        public ConnectionStringBuilder() : this(string.Empty) {
        }

        public ConnectionStringBuilder(string connectionString) {
            ConnectionString = connectionString;
        }

        private static string MapKeyword(string keyword) {
            return MapKeyword(keyword, true);
        }

        /// <summary>
        /// Returns the canonical name for a keyword. An unmapped keyword either throws
        /// ArgumentException or, when throwIfCannotMap is false, comes back unchanged. A null
        /// keyword makes the Hashtable lookup throw ArgumentNullException.
        /// </summary>
        private static string MapKeyword(string keyword, bool throwIfCannotMap) {
            string name = (string) _keywords[keyword];
            if( name == null ) {
                if( throwIfCannotMap ) throw new ArgumentException(string.Format(ErrorMessages.KeywordNotSupported, keyword));
                return keyword;
            }

            return name;
        }

        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(SITE)]
        public string Site {
            get { return (string) this[SITE]; }
            set { this[SITE] = value; }
        }

        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(USERNAME)]
        public string Username {
            get { return (string) this[USERNAME]; }
            set { this[USERNAME] = value; }
        }

        [DisplayName(PASSWORD)]
        [RefreshProperties(RefreshProperties.All)]
        public string Password {
            get { return (string) this[PASSWORD]; }
            set { this[PASSWORD] = value; }
        }

        [DisplayName(INTEGRATED_SECURITY)]
        [RefreshProperties(RefreshProperties.All)]
        public bool IntegratedSecurity {
            // The stored value is a bool when set through this property but can be a string
            // otherwise, so strings go through Utils.IsTrue; the empty string returned for an
            // absent key takes that path too.
            get {
                object val = this[INTEGRATED_SECURITY];
                if( val is bool ) return (bool) val;
                else return Utils.IsTrue(val as string);
            }
            set { this[INTEGRATED_SECURITY] = value; }
        }

        public override bool ContainsKey(string keyword) {
            return base.ContainsKey(MapKeyword(keyword));
        }

        /// <summary>
        /// Uses the non-throwing mapping, so an unknown keyword is looked up under its own name
        /// instead of raising ArgumentException.
        /// </summary>
        public override bool TryGetValue(string keyword, out object value) {
            return base.TryGetValue(MapKeyword(keyword, false), out value);
        }

        public override object this[string keyword] {
            // An absent key reads as an empty string rather than throwing, so the string
            // properties return "" when nothing was set.
            get {
                keyword = MapKeyword(keyword);
                if( base.ContainsKey(keyword) ) return base[keyword];
                return string.Empty;
            }

            set { base[MapKeyword(keyword)] = value; }
        }

        public override bool Remove(string keyword) {
            return base.Remove(MapKeyword(keyword));
        }
    }
}
