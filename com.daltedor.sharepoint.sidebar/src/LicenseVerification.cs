using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar
{
    public class LicenseVerification : global::java.lang.Object
    {
        internal static global::java.util.logging.Logger logger;

        private static global::org.eclipse.osgi.service.datalocation.Location loc;

        private static global::java.util.List listeners;

        private static string licFolderName;

        private const string demoLicFileNameOld = "SharePointIntegratorForNotesEval.lic";

        private const string demoLicFileNameObvaro = "ObvaroEval.lic";

        private const string demoLicFileNameVersion = "ObvaroEvalVersion.dat";

        private const string entLicFileNameOld = "SharePointIntegratorForNotes.lic";

        private const string entLicFileName = "ObvaroEnterpriseEdition.lic";

        private static global::com.daltedor.sharepoint.sidebar.LicenseResults cachedResults;

        private static string evalLicString;

        static LicenseVerification()
        {
            LicenseVerification.logger = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<LicenseVerification>.Value.getName());
            LicenseVerification.loc = global::org.eclipse.core.runtime.Platform.getConfigurationLocation();
            LicenseVerification.listeners = new global::java.util.ArrayList();
            LicenseVerification.licFolderName = LicenseVerification.loc.getURL().getPath();
            LicenseVerification.cachedResults = null;
            LicenseVerification.evalLicString = global::java.text.MessageFormat.format("THIS IS AN AUTO-GENERATED LICENSE FILE - PLEASE DO NOT EDIT IT{0}[LicenseBlock]{0}'{0}.{1}'{0}ID: Acme corp.{0}Feature Code:  {1}{0}Feature Description: {1}{0}Feature Key: <RSAKeyValue><Modulus>RSA_MODULUS_PLACEHOLDER</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>Key: LICENSE_KEY_PLACEHOLDER {0}Evaluation: true", new object[]
                {
                    global::java.lang.System.getProperty("line.separator"),
                    global::com.daltedor.common.JTextUtil.getShortProdcutName()
                });
        }

        public LicenseVerification()
        {
        }

        public static global::java.util.logging.Logger Log
        {
            get
            {
                return LicenseVerification.logger;
            }
        }

        private static string getEnterpriseFilePath()
        {
            string[] filePaths = new string[] {
                global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.entLicFileName,
                global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.entLicFileNameOld};
            foreach (string filePath in filePaths)
            {
                global::java.io.File file = new global::java.io.File(filePath);
                if (file.exists())
                {
                    return file.getAbsolutePath();
                }
            }
            return new global::java.io.File(filePaths[0]).getAbsolutePath();
        }

        private static void copyFiles(global::java.io.File src, global::java.io.File dest)
        {
            global::java.io.FileInputStream fis = null;
            global::java.io.FileOutputStream fos = null;
            LicenseVerification.getEnterpriseFilePath();
            try
            {
                if (dest.exists())
                {
                    dest.delete();
                }
                if (src.exists())
                {
                    fis = new global::java.io.FileInputStream(src);
                    fos = new global::java.io.FileOutputStream(dest);
                    int c;
                    while ((c = fis.read()) != -1)
                    {
                        fos.write(c);
                    }
                }
            }
            catch (global::System.Exception e)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "Error copy license file", e);
            }
            finally
            {
                try
                {
                    if (fis != null)
                    {
                        fis.close();
                    }
                    if (fos != null)
                    {
                        fos.close();
                    }
                }
                catch (global::System.Exception)
                {
                }
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.LicenseResults verifyEntLicense(string licenseFileName, bool resetCacheOnSuccess)
        {
            bool flag = resetCacheOnSuccess;
            global::com.daltedor.sharepoint.sidebar.LicenseResults result = null;
            try
            {
                global::com.daltedor.license.LicenseCheck licenseCheck = new global::com.daltedor.license.LicenseCheck();
                licenseCheck.LicenseFile = licenseFileName;
                global::com.daltedor.license.LicensedFeatureInfo[] features = new global::com.daltedor.license.LicensedFeatureInfo[1];
                string[] expireDate = new string[1];
                string[] featureNames = new string[]{
                    "SharePointIntegratorForNotes",
                    "Harmon.ie"};
                foreach (string featureName in featureNames)
                {
                    switch (licenseCheck.CheckLicense(featureName, expireDate, features))
                    {
                        case 0:
                        {
                            result = new global::com.daltedor.sharepoint.sidebar.LicenseResults(features[0]);
                            if (flag)
                            {
                                LicenseVerification.cachedResults = result;
                            }
                            return result;
                        }

                        case 1:
                        {
                            result = new global::com.daltedor.sharepoint.sidebar.LicenseResults(features[0]);
                            LicenseVerification.logger.severe("Enterprise license file is expired " + expireDate[0]);
                            result = new global::com.daltedor.sharepoint.sidebar.LicenseResults(result.getDaysToExpire(), SideBarMessages.LicenseVerificationExpired, result.isEvaluation());
                            continue;
                        }
                    }
                    if (result != null)
                    {
                        return result;
                    }
                    LicenseVerification.logger.fine("Failed to verify enterprise license file " + expireDate[0]);
                    result = new global::com.daltedor.sharepoint.sidebar.LicenseResults(SideBarMessages.LicenseVerificationError);
                }
            }
            catch (global::System.Exception)
            {
                result = new global::com.daltedor.sharepoint.sidebar.LicenseResults(SideBarMessages.LicenseVerificationError);
            }
            return result;
        }

        public static void createEvalFile(bool delete)
        {
            bool flag = delete;
            try
            {
                int renewEval = 1;
                global::java.io.File file = new global::java.io.File(global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.demoLicFileNameObvaro);
                global::java.io.File vFile = new global::java.io.File(global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.demoLicFileNameVersion);
                if (flag || LicenseVerification.isOldLicense(vFile))
                {
                    file.delete();
                    renewEval = 0;
                }
                if (!file.exists())
                {
                    global::java.util.Date curDate = new global::java.util.Date();
                    long expiredTime = curDate.getTime() + Activator.getEvaluationPeriod();
                    string licString = global::com.daltedor.common.JTextUtil.format(LicenseVerification.evalLicString, new object[]
                        {
                            global::java.lang.String.valueOf(expiredTime), 
                            global::com.daltedor.common.JUIUtil.ENTERPRISE ? "1" : "0"
                        });
                    LicenseVerification.writeToFile(file, licString);
                    if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
                    {
                        if (vFile.exists())
                        {
                            vFile.delete();
                        }
                        LicenseVerification.writeToFile(vFile, LicenseVerification.getPluginVersion());
                    }
                    global::com.daltedor.usagelogs.UserActionWithAttribue at = new global::com.daltedor.usagelogs.UserActionWithAttribue();
                    at.setMarketingEvent(true);
                    at.setName(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.clk.toTitleString());
                    at.ItemType = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.cnf.toTitleString();
                    at.ActionType = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.cln.ToString();
                    at.Attribute = ((renewEval == 0) ? "Renewed" : "New");
                    global::com.daltedor.usagelogs.MixpanelGate.Track(at);
                }
            }
            catch (global::System.Exception e)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "Failed to create eval license file " + LicenseVerification.licFolderName + LicenseVerification.demoLicFileNameObvaro, e);
            }
        }

        private static bool isOldLicense(global::java.io.File demoLicVersionFile)
        {
            bool result;
            if (!demoLicVersionFile.exists())
            {
                result = false;
            }
            else
            {
                try
                {
                    string version = LicenseVerification.readFromFile(demoLicVersionFile);
                    if (LicenseVerification.isCurrentVersionGreaterThan(version))
                    {
                        LicenseVerification.logger.warning("File version was older than current version");
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (global::java.io.IOException e)
                {
                    LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, global::com.daltedor.common.JTextUtil.format("Failed reading version info from '{0}'", new object[]
                        {
                            demoLicVersionFile
                        }), e);
                    result = true;
                }
            }
            return result;
        }

        private static void writeToFile(global::java.io.File file, string data)
        {
            global::java.io.BufferedWriter writer = null;
            try
            {
                file.createNewFile();
                writer = new global::java.io.BufferedWriter(new global::java.io.FileWriter(file));
                writer.write(data);
            }
            finally
            {
                if (writer != null)
                {
                    writer.close();
                }
            }
        }

        private static string getPluginVersion()
        {
            global::org.osgi.framework.Bundle[] bundles = global::org.eclipse.ui.@internal.WorkbenchPlugin.getDefault().getBundles();
            foreach (global::org.osgi.framework.Bundle bundle in bundles)
            {
                if (global::java.lang.String.instancehelper_equalsIgnoreCase(bundle.getSymbolicName(), "com.daltedor.sharepoint.sidebar"))
                {
                    return LicenseVerification.getResourceString(bundle, "Bundle-Version");
                }
            }
            return "";
        }

        private static string readFromFile(global::java.io.File file)
        {
            global::java.io.BufferedReader reader = null;
            string result;
            try
            {
                reader = new global::java.io.BufferedReader(new global::java.io.FileReader(file));
                global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder();
                while ((result = reader.readLine()) != null)
                {
                    sb.append(result);
                }
                result = sb.toString();
            }
            finally
            {
                if (reader != null)
                {
                    reader.close();
                }
            }
            return result;
        }

        private static bool isCurrentVersionGreaterThan(string otherVersion)
        {
            string currentVersion = LicenseVerification.getPluginVersion();
            string[] currVersion = global::java.lang.String.instancehelper_split(currentVersion, "\\.");
            string[] otherVer = global::java.lang.String.instancehelper_split(otherVersion, "\\.");
            for (int i = 0; i < 4 && i < currVersion.Length && i < otherVer.Length; i++)
            {
                int cur;
                int other;
                try
                {
                    cur = global::java.lang.Integer.parseInt(currVersion[i]);
                    other = global::java.lang.Integer.parseInt(otherVer[i]);
                }
                catch (global::java.lang.NumberFormatException)
                {
                    return false;
                }
                if (cur > other)
                {
                    return true;
                }
                if (other > cur)
                {
                    return false;
                }
            }
            return false;
        }

        private static bool verifyEmbeddedLicense()
        {
            ILicenseResolver[] resolvers = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getLicenseResolvers();
            global::java.util.ArrayList resolverList = new global::java.util.ArrayList();
            resolverList.add(new LicenseVerification.UserDirLicenseResolver());
            if (resolvers == null)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.INFO, "No embedded license found");
            }
            else
            {
                global::java.util.Collections.addAll(resolverList, (object[])resolvers);
            }
            global::java.util.Iterator licResolvers = resolverList.iterator();
            while (licResolvers.hasNext())
            {
                ILicenseResolver resolver = (ILicenseResolver)licResolvers.next();
                global::java.io.InputStream licStream = resolver.getLicenseFile();
                try
                {
                    if (licStream != null && LicenseVerification.verifyLicenseStream(licStream, !(resolver is LicenseVerification.UserDirLicenseResolver)))
                    {
                        return true;
                    }
                }
                finally
                {
                    global::com.daltedor.common.JFileUtil.safeClose(licStream);
                }
            }
            LicenseVerification.logger.log(global::java.util.logging.Level.INFO, "No embedded license found");
            return false;
        }

        public static void createEvalFile()
        {
            LicenseVerification.createEvalFile(false);
        }

        private static void copyOrOverwriteLicToUserDir()
        {
            global::org.eclipse.osgi.service.datalocation.Location installLoc = global::org.eclipse.core.runtime.Platform.getInstallLocation();
            global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
            string text = stringBuilder.append(global::java.lang.String.instancehelper_substring(installLoc.getURL().getPath(), 1)).append(LicenseVerification.entLicFileName).toString();
            LicenseVerification.logger.fine(text);
            global::java.io.File instFile = new global::java.io.File(text);
            if (instFile.exists() && LicenseVerification.verifyEntLicense(text, true).isSuccess())
            {
                string enterprisePath = LicenseVerification.getEnterpriseFilePath();
                global::java.io.File enterpriseFile = new global::java.io.File(enterprisePath);
                if (!enterpriseFile.exists() || ((enterpriseFile.lastModified() < instFile.lastModified() && !instFile.equals(enterpriseFile))))
                {
                    LicenseVerification.logger.fine("Copying " + instFile + " to " + enterpriseFile);
                    LicenseVerification.copyFiles(instFile, enterpriseFile);
                }
                return;
            }
            LicenseVerification.logger.fine("Source file does not exist or not verified");
        }

        public static global::com.daltedor.sharepoint.sidebar.LicenseResults verifyEntLicense(string licenseFileName)
        {
            return LicenseVerification.verifyEntLicense(licenseFileName, false);
        }

        private static global::com.daltedor.sharepoint.sidebar.LicenseResults verifyEvalLicense()
        {
            global::java.util.Date expireDate = new global::java.util.Date(0L);
            int isEnterpriseExp = 0;
            int isExpired = 0;
            global::java.io.File file = new global::java.io.File(global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.demoLicFileNameObvaro);
            global::java.io.BufferedReader reader = null;
            try
            {
                reader = new global::java.io.BufferedReader(new global::java.io.FileReader(file));
                for (int i = 0; i < 2; i++)
                {
                    reader.readLine();
                }
                string dayPart = reader.readLine();
                if (dayPart.Contains("."))
                {
                    int dotIndex = global::java.lang.String.instancehelper_indexOf(dayPart, ".");
                    long date0 = global::java.lang.Long.parseLong(global::java.lang.String.instancehelper_substring(dayPart, 0, dotIndex));
                    expireDate = new global::java.util.Date(date0);
                    isEnterpriseExp = ((!global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_substring(dayPart, dotIndex + 1), "1")) ? 0 : 1);
                }
                else
                {
                    isExpired = 1;
                }
            }
            catch (global::System.Exception e)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "failed to vefiry evaluation license file ", e);
                return new global::com.daltedor.sharepoint.sidebar.LicenseResults(SideBarMessages.LicenseVerificationError);
            }
            finally
            {
                try
                {
                    if (reader != null)
                    {
                        reader.close();
                    }
                }
                catch (global::java.io.IOException se)
                {
                    LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "Failed closing reader", se);
                }
            }
            try
            {
                if (isExpired != 0 || (global::com.daltedor.common.JUIUtil.ENTERPRISE && isEnterpriseExp == 0))
                {
                    LicenseVerification.createEvalFile(true);
                    return LicenseVerification.verifyEvalLicense();
                }
                isEnterpriseExp = 1;
            }
            catch (global::System.Exception e)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "failed to vefiry evaluation license file ", e);
                return new global::com.daltedor.sharepoint.sidebar.LicenseResults(SideBarMessages.LicenseVerificationError);
            }
            global::java.util.Date today = new global::java.util.Date();
            int remaining = (int)(expireDate.getTime() / 86400000L - today.getTime() / 86400000L);
            if (expireDate.after(today))
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.INFO, "evaluation license file is valid");
                return new global::com.daltedor.sharepoint.sidebar.LicenseResults(remaining, isEnterpriseExp != 0);
            }
            if (isEnterpriseExp != 0 && global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.INFO, "Enterprise evaluation license has expired and downgraded to personal license");
                return global::com.daltedor.sharepoint.sidebar.LicenseResults.getExpiredLicense(remaining);
            }
            if (LicenseVerification.resetEvalLicense())
            {
                return LicenseVerification.verifyEvalLicense();
            }
            LicenseVerification.logger.log(global::java.util.logging.Level.INFO, "evaluation license file expired");
            return new global::com.daltedor.sharepoint.sidebar.LicenseResults(remaining, SideBarMessages.LicenseVerificationExpired, false);
        }

        private static string getResourceString(global::org.osgi.framework.Bundle bundle, string headerName)
        {
            string value = (string)bundle.getHeaders().get(headerName);
            return value != null ? global::org.eclipse.core.runtime.Platform.getResourceString(bundle, value) : null;
        }

        private static global::java.io.File createTempFileFromStream(global::java.io.InputStream instr)
        {
            global::java.io.File licenseFile = global::java.io.File.createTempFile("ObvaroEnterpriseEdition", ".lic");
            global::com.daltedor.common.JFileUtil.writeAndCloseStreamToFile(licenseFile, instr);
            return licenseFile;
        }

        public static bool copyLicToUserDir(string realLicFileName)
        {
            bool result;
            if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(realLicFileName))
            {
                result = true;
            }
            else
            {
                string enterprisePath = LicenseVerification.getEnterpriseFilePath();
                global::java.io.File fileSource = new global::java.io.File(realLicFileName);
                global::java.io.File enterpriseFile = new global::java.io.File(enterprisePath);
                LicenseVerification.copyFiles(fileSource, enterpriseFile);
                result = true;
            }
            return result;
        }

        private static bool verifyLicenseStream(global::java.io.InputStream licenseStream, bool copyToUser)
        {
            bool flag = copyToUser;
            global::java.io.File licenseFile = null;
            try
            {
                licenseFile = LicenseVerification.createTempFileFromStream(licenseStream);
                global::com.daltedor.sharepoint.sidebar.LicenseResults licenseResults = LicenseVerification.verifyEntLicense(licenseFile.getPath(), true);
                if (!licenseResults.isSuccess())
                {
                    return false;
                }
                if (flag)
                {
                    LicenseVerification.copyLicToUserDir(licenseFile.getPath());
                }
                LicenseVerification.logger.fine("valid embedded license was found");
                return true;
            }
            catch (global::System.Exception e)
            {
                LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "failed to get embedded license.", e);
                return false;
            }
            finally
            {
                if (licenseFile != null && licenseFile.exists())
                {
                    licenseFile.delete();
                }
            }
        }

        private static bool resetEvalLicense()
        {
            bool result;
            if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
            {
                result = false;
            }
            else
            {
                global::java.io.File vFile = new global::java.io.File(global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.demoLicFileNameVersion);
                if (!vFile.exists())
                {
                    result = false;
                }
                else
                {
                    try
                    {
                        string version = LicenseVerification.readFromFile(vFile);
                        if (LicenseVerification.isCurrentVersionGreaterThan(version))
                        {
                            LicenseVerification.logger.log(global::java.util.logging.Level.INFO, "resetting evaluation license file");
                            global::java.io.File file = new global::java.io.File(global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.demoLicFileNameObvaro);
                            if (file.exists())
                            {
                                file.delete();
                            }
                            LicenseVerification.createEvalFile();
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (global::java.io.IOException e)
                    {
                        LicenseVerification.logger.log(global::java.util.logging.Level.SEVERE, "Failed resetting eval license", e);
                        result = false;
                    }
                }
            }
            return result;
        }

        public static void fireLicenseChanged()
        {
            global::java.util.Iterator iterator = LicenseVerification.listeners.iterator();
            while (iterator.hasNext())
            {
                ILicenseChanged listener = (ILicenseChanged)iterator.next();
                listener.licenseChanged();
            }
        }

        public static void registerLicenseChangedListener(ILicenseChanged listener)
        {
            LicenseVerification.listeners.add(listener);
        }

        public static void removeLicenseChangedListener(ILicenseChanged listener)
        {
            LicenseVerification.listeners.remove(listener);
        }

        public static global::com.daltedor.sharepoint.sidebar.LicenseResults verifyLicense()
        {
            if (LicenseVerification.cachedResults != null && LicenseVerification.cachedResults.isSuccess())
            {
                return LicenseVerification.cachedResults;
            }
            LicenseVerification.cachedResults = null;
            if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW && LicenseVerification.verifyEmbeddedLicense())
            {
                return LicenseVerification.cachedResults;
            }
            LicenseVerification.createEvalFile();
            if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
            {
                LicenseVerification.copyOrOverwriteLicToUserDir();
            }
            string evalPath = global::java.lang.String.valueOf(LicenseVerification.licFolderName) + LicenseVerification.demoLicFileNameObvaro;
            global::java.io.File evalFile = new global::java.io.File(evalPath);
            string enterprisePath = LicenseVerification.getEnterpriseFilePath();
            global::java.io.File enterpriseFile = new global::java.io.File(enterprisePath);
            if (enterpriseFile.exists())
            {
                LicenseVerification.cachedResults = LicenseVerification.verifyEntLicense(enterprisePath);
            }
            else if (evalFile.exists())
            {
                LicenseVerification.cachedResults = LicenseVerification.verifyEvalLicense();
            }
            else
            {
                LicenseVerification.cachedResults = new global::com.daltedor.sharepoint.sidebar.LicenseResults(SideBarMessages.LicenseVerificationNotFound);
            }
            return LicenseVerification.cachedResults;
        }

        internal class UserDirLicenseResolver : global::java.lang.Object, ILicenseResolver
        {
            internal UserDirLicenseResolver()
            {
            }

            public virtual global::java.io.InputStream getLicenseFile()
            {
                try
                {
                    return new global::java.io.FileInputStream(LicenseVerification.getEnterpriseFilePath());
                }
                catch (global::System.Exception)
                {
                    return null;
                }
            }
        }
    }
}
