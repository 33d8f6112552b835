using log4net;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;

/**
  * User settings applied in previous versions of an application might be accessible when an application is upgraded to a new version.
  * This problem occurs because user settings are version-aware. This provider stores the settings in a version-agnostic file
  * under the user's roaming data path instead.
  */

namespace Daltedor.Harmony.Utils
{
    /// <summary>
    /// Settings for each group are kept in the file "&lt;GroupName&gt;.config" under the user
    /// roaming data path. Each setting is a line starting with the prefix and followed by its name,
    /// then one value line.
    /// </summary>
    public class VersionAgnosticSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// A Prefix that is applied to all property names
        /// </summary>
        private const string PropertyNamePrefix = "!PropName";
       
        /// <summary>
        /// The name of the application using the settings provider.
        /// </summary>
        private string _appName;

        /// <summary>
        /// The root path in which the settings file is saved.
        /// </summary>
        private readonly String _rootPath = Daltedor.Harmony.Config.HarmonyConfig.UserRoamingDataPath;

        /// <summary>
        /// Gets or sets the name of the currently running application.
        /// NOTE: This must be overridden, else an exception is thrown.
        /// </summary>
        public override string ApplicationName
        {
            // The name is read from the assembly each time and any value set is ignored, so it
            // cannot be changed.
            get { return Assembly.GetExecutingAssembly().GetName().Name; }
            set { /*Do nothing*/ }
        }

        /// <summary>
        /// Returns the collection of settings property values for the specified application and settings context.
        /// </summary>
        /// <param name="context">A System.Configuration.SettingsContext describing the current application use.</param>
        /// <param name="properties">A System.Configuration.SettingsPropertyCollection containing the settings property group whose values are to be retrieved.</param>
        /// <returns>
        /// A System.Configuration.SettingsPropertyValueCollection containing the values for the specified settings property group.
        /// </returns>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            //Create new collection of values
            var values = new SettingsPropertyValueCollection();
            var values2 = new Hashtable();
            //Get path to settings file
            string strFilename = Path.Combine(_rootPath, string.Format("{0}.{1}", context["GroupName"], "config"));
            // Iterate through the settings to be retrieved
            if (File.Exists(strFilename))
            {
                // Lines before the first name line are stored under the empty key.
                string[] lines = File.ReadAllLines(strFilename);
                string key = string.Empty;
                foreach (string line in lines)
                {
                    if (line.StartsWith(PropertyNamePrefix))
                    {
                        key = line.Substring(PropertyNamePrefix.Length);
                        // Hashtable.Add throws if the same name appears twice in the file, so a
                        // duplicate name stops the whole load.
                        values2.Add(key, null);
                    }
                    else
                    {
                        // A value spread over several lines is joined with line breaks, so its
                        // lines are kept. For example, "a" then "b" gives "a", newline, "b".
                        values2[key] = values2[key] == null ? line : string.Concat(values2[key], Environment.NewLine, line);
                    }
                }
            }
            // Iterate through the settings to be retrieved
            foreach (SettingsProperty currentProperty in properties)
            {
                var value = new SettingsPropertyValue(currentProperty);
                // A name missing from the file gets the property's default value. An empty value
                // line gives an empty string, not the default.
                value.SerializedValue = values2.Contains(currentProperty.Name) ?
                    values2[currentProperty.Name] :
                    currentProperty.DefaultValue;
                // Values just loaded are not dirty, so they are not written back until something
                // changes them.
                value.IsDirty = false;
                values.Add(value);
            }
            // Return the collection
            return values;
        }

        /// <summary>
        /// Initializes the settings provider.
        /// </summary>
        /// <param name="name">The friendly name of the provider.</param>
        /// <param name="config">A collection of the name/value pairs representing the provider-specific attributes specified in the configuration for this provider.</param>
        public override void Initialize(string name, NameValueCollection config)
        {
            // Update the variable for the application name
            _appName = com.daltedor.configurations.ProductUtils.FamilyProdcutName;
            // Assign the name to the application if it was not done already
            base.Initialize(_appName, config);

        }

        /// <summary>
        /// Sets the values of the specified group of property settings.
        /// </summary>
        /// <param name="context">A SettingsContext describing the current application usage.</param>
        /// <param name="values">A SettingsPropertyCollection containing the settings property group whose values are to be set.</param>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            // Get the path to settings file
            string strFilename = Path.Combine(_rootPath, string.Format("{0}.{1}", context["GroupName"], "config"));
            // Create the path if it does not exist
            string dirPath = Path.GetDirectoryName(strFilename);
            // CreateDirectory also makes any missing parent folders.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            //Create stream
            using (var ts = new StreamWriter(strFilename, false))
            {
                // Iterate through settings
                foreach (SettingsPropertyValue value in values)
                {
                    // Write setting in stream
                    ts.WriteLine(string.Format("{0}{1}", PropertyNamePrefix, value.Name));
                    // A null serialized value is written as an empty line, and on the next load it
                    // comes back as an empty string, not null.
                    ts.WriteLine(value.SerializedValue == null ? string.Empty : value.SerializedValue.ToString());
                }
            }
        }
    }
}
