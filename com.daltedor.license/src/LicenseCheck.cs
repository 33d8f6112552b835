/*
 * Checks a feature code against a license file and returns a COM-style HRESULT with a short status
 * phrase. Callers set LicenseFile first. Each check then creates, on first use, a static LicMgr
 * shared by every instance, loads the file into it, looks up the feature and maps its
 * LicenseStatus to a result code. LicMgr verifies each SealedLicense, marks it Invalid or Expired,
 * and keeps one entry per feature code in a table that outlives a single check.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.license
{
    //
    // This partial implementation deals with simple license validation,
    // not deployment.
    //
    [ComVisible(true)]
    public class LicenseCheck : ILicenseCheck
    {
        /// <summary>
        /// HRESULT values returned by the checks: Ok maps to S_OK, Expired to S_FALSE, Invalid to
        /// E_ABORT, and everything else to E_FAIL.
        /// </summary>
        public const int HR_S_OK = 0;          // = S_OK
        public const int HR_S_FALSE = 1;          // = S_FALSE
        public const int HR_E_FAIL = unchecked((int)0x80004005);      // = E_FAIL
        public const int HR_E_ABORT = unchecked((int)0x80004004);      // = E_ABORT

        /// <summary>
        /// Static, so every LicenseCheck instance shares one manager and the licenses it has
        /// loaded.
        /// </summary>
        static LicMgr _licMgr = null;
        string _licFilePath = null;

        public LicenseCheck()
        {
        }

        public string LicenseFile
        {
            set { _licFilePath = value; }
        }

        /// <summary>
        /// Builds a short phrase describing the license state. For MissingDependency it relies on
        /// _licMgr already existing, which CheckLicenseInternal ensures before calling it.
        /// </summary>
        public string GetLicenseMessage(LicensedFeatureInfo lfi)
        {
            if (lfi == null)
            {
                return "cannot be found";
            }

            string expiry = string.Empty;
            // Compares calendar years only. An expiry year five or more ahead of today's leaves
            // expiry empty, so an Ok license then yields an empty message.
            if ((lfi.ExpirationDate.Year - DateTime.Today.Year) < 5)
            {
                expiry = lfi.ExpirationDate.ToString("MMMM dd, yyyy");
            }

            if (LicenseStatus.Expired == lfi.Status)
            {
                return "has expired";
            }
            else if (LicenseStatus.Invalid == lfi.Status)
            {
                return "is corrupted";
            }
            else if (LicenseStatus.MissingDependency == lfi.Status)
            {
                string[] missingDepends;
                // The returned flag is ignored; only the list of dependency codes absent from the
                // loaded table is used.
                _licMgr.IsMissingDependency(lfi, out missingDepends);
                return ("has missing dependencies:" + String.Join(",", missingDepends));
            }
            else if (LicenseStatus.Ok == lfi.Status)
            {
                if (expiry.Length > 0)
                {
                    return string.Format("expires {0}.", expiry);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// userMsg and lfi act as single-slot out parameters, so each must have at least one
        /// element; slot 0 receives the message and the looked-up feature info.
        /// </summary>
        public int CheckLicenseInternal(string featureCode, bool useCache, string[] userMsg, LicensedFeatureInfo[] lfi)
        {
            userMsg[0] = string.Empty;

            if (!InitLicMgr(useCache))
            {
                userMsg[0] = "not found";
                return HR_E_FAIL;
            }

             
            if (string.IsNullOrEmpty(_licFilePath))
            {
                userMsg[0] = "Call LicenseFile to set the license file name first";
                return HR_E_FAIL;
            }



            if (!File.Exists(_licFilePath))
            {
                userMsg[0] = "The specified license file does not exist: " + _licFilePath;
                return HR_E_FAIL;
            }

            // Adds the file's license to the shared table and ignores the returned info. The
            // lookup below goes by featureCode, so it may find an entry loaded from an earlier
            // file.
            _licMgr.LoadSingleLicense(_licFilePath);


            // Yields null when featureCode is null or was never loaded, which gives the message
            // "cannot be found" and E_FAIL.
            lfi[0] = _licMgr[featureCode];
            userMsg[0] = GetLicenseMessage(lfi[0]);


            if (lfi[0] == null)
            {
                return HR_E_FAIL;
            }

            // Expired yields S_FALSE (1), which is non-negative, unlike the two failure codes.
            if (LicenseStatus.Expired == lfi[0].Status)
            {
                return HR_S_FALSE;
            }
            else if (LicenseStatus.Invalid == lfi[0].Status)
            {
                return HR_E_ABORT;
            }
            else if (LicenseStatus.MissingDependency == lfi[0].Status)
            {
                return HR_E_FAIL;
            }
            else if (LicenseStatus.Ok == lfi[0].Status)
            {
                return HR_S_OK;
            }

            return HR_E_FAIL;
        }

        static bool InitLicMgr(bool useCache)
        {
            if (_licMgr == null)
            {
                _licMgr = new LicMgr();
            }

            return true;
        }

        public int GetLicenseDetails(string featureCode, LicensedFeatureInfo[] lfi)
        {
            return CheckLicenseInternal(featureCode, false, new string[1], lfi);
        }

        public int CheckCachedLicense(string featureCode)
        {
            return CheckLicenseInternal(featureCode, true, new string[1], new LicensedFeatureInfo[1]);

        }

        public int CheckCachedLicense(string featureCode, string[] usrMsg, LicensedFeatureInfo[] lfi)
        {
            return CheckLicenseInternal(featureCode, true, usrMsg, lfi);

        }

        public int CheckLicense(string featureCode, string[] usrMsg, LicensedFeatureInfo[] lfi)
        {
            return CheckLicenseInternal(featureCode, false, usrMsg, lfi);
        }

        public int CheckLicense(string featureCode, string[] usrMsg)
        {
            return CheckLicenseInternal(featureCode, false, usrMsg, new LicensedFeatureInfo[1]);
        }

        public int CheckCachedLicense(string featureCode, string[] usrMsg)
        {
            return CheckLicenseInternal(featureCode, true, usrMsg, new LicensedFeatureInfo[1]);
        }

        /// <summary>
        /// Keeps parsed licenses in a Hashtable keyed by feature code. The table is created on the
        /// first load, so lookups before any load return null.
        /// </summary>
        class LicMgr
        {
            public int LicenseCount { get { return _ht.Count; } }
            private System.IO.StreamWriter _swLog = null;
            System.Collections.Hashtable _ht = null;
            string _licDir = null;

            public LicMgr()
            {
            }

            /// <summary>
            /// Returns false only when the signature check fails, but lfi is set in every case. An
            /// expiry date before today marks the license Expired, so a license that expires today
            /// is still Ok.
            /// </summary>
            static bool ParseLicenseBlock(StreamReader sr, out LicensedFeatureInfo lfi)
            {
                SealedLicense rc = new SealedLicense(sr);
                lfi = rc.Info;
                if (!rc.IsValid(LicAdmin.VMW4J2EE_FEATURE_PBKEY))
                {
                    Logger.Error("Interpretation of license file failed");
                    lfi.Status = LicenseStatus.Invalid;
                    return false;
                }

                // This is really more of an info message than an error...
                if (lfi.ExpirationDate < DateTime.Today)
                {
                    lfi.Status = LicenseStatus.Expired;
                }

                return true;
            }

            /// <summary>
            /// A dependency counts as missing when its code is not a key in the table, whatever the
            /// stored entry's status. Mismatches with the recorded status are only logged, not
            /// corrected.
            /// </summary>
            public bool IsMissingDependency(LicensedFeatureInfo licInfo, out string[] arrMissingDepends)
            {
                ArrayList alResults = new ArrayList(10);
                bool bMissingDepends = false;

                foreach (string strDepends in licInfo.DependsOnFeatures)
                {
                    if (_ht.Contains(strDepends))
                    {
                        continue;
                    }

                    alResults.Add(strDepends);
                    bMissingDepends = true;
                }

                arrMissingDepends = (string[])alResults.ToArray(typeof(System.String));

                if (bMissingDepends && (licInfo.Status == LicenseStatus.Ok))
                {
                    Logger.Info("LicenseStatus.Ok and IsMissingDependency return true");
                }

                if (!bMissingDepends && (licInfo.Status == LicenseStatus.MissingDependency))
                {
                    Logger.Error("LicenseStatus.MissingDependency and IsMissingDependency return false");
                }

                return bMissingDepends;
            }

            public LicensedFeatureInfo LoadSingleLicense(string licFilePath)
            {
                LicensedFeatureInfo lfi = null;
                using (StreamReader sr = System.IO.File.OpenText(licFilePath))
                {
                    lfi = LoadLicenseFromStream(sr);
                }
                return lfi;
            }


            private LicensedFeatureInfo LoadLicenseFromStream(StreamReader sr)
            {
                if (_ht == null)
                {
                    _ht = new Hashtable();
                }

                LicensedFeatureInfo currentLfi = null;
                // Returns null only when verification failed and the code is empty. An invalid
                // block that has a code continues and can be stored with Status Invalid.
                if (!ParseLicenseBlock(sr, out currentLfi) && currentLfi.Code == string.Empty)
                {
                    return null;
                }

                if (_ht.Contains(currentLfi.Code))
                {
                    LicensedFeatureInfo storedLfi = _ht[currentLfi.Code] as LicensedFeatureInfo;
                    // A later load replaces a stored entry only when it has a later expiry and a
                    // status other than Invalid. Otherwise the stored entry stays, and the new
                    // info is returned without being stored.
                    if (((currentLfi.ExpirationDate > storedLfi.ExpirationDate) && (currentLfi.Status != LicenseStatus.Invalid)))
                    {
                        _ht.Remove(currentLfi.Code);
                    }
                    else
                    {
                        return currentLfi;
                    }
                }

                _ht.Add(currentLfi.Code, currentLfi);
                return currentLfi;
            }

            public bool LicensesLoaded
            {
                get { return (_ht != null); }
            }

            public LicensedFeatureInfo this[string featureCode]
            {
                get
                {
                    // Null-safe lookup: a missing table, a null code or an unknown code all yield
                    // null instead of throwing.
                    if ((_ht == null) || (featureCode == null) || (!_ht.Contains(featureCode)))
                    {
                        return null;
                    }
                    return _ht[featureCode] as LicensedFeatureInfo;
                }
            }
        }

    }
}
