/*
 * Builds the add-in's configuration objects from one settings provider and routes the settings
 * library's logging into log4net. The constructor first installs a logger adapter, then creates
 * the settings provider for the given edition, and only after that builds the email and branding
 * configurations. Both of those read from that same Settings instance. The nested adapter maps
 * each of the library's five log levels to the matching log4net call or enabled flag.
 */
using System;
using com.daltedor.settings;
using log4net;
using Daltedor.Utils;

namespace Daltedor.Harmony.Preferences
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        public ConfigurationProvider(bool isEnterprise)
        {
            com.daltedor.utils.log.Logger.Init(new DefaultILogger(typeof(com.daltedor.utils.log.ILogger).FullName));
            // Settings must be assigned here, before the two configuration objects below, because
            // both are constructed from it.
            Settings = com.daltedor.configurations.BaseConfigurationElement.InitializeSettingsProvider(isEnterprise);
            EmailConfiguration = new EmailConfiguration(Settings);
            BrandingConfiguration = new BrandingConfiguration(Settings, isEnterprise);
        }

        public EmailConfiguration EmailConfiguration { get; private set; }

        public ISettingsProvider Settings { get; private set; }

        public BrandingConfiguration BrandingConfiguration { get; private set; }

        private class DefaultILogger : com.daltedor.utils.log.ILogger
        {
            private ILog _log;

            public DefaultILogger(string name)
            {
                _log = LogManager.GetLogger(name);
            }

            /// <summary>
            /// Hands out a new adapter for each requested name, so each caller gets its own log4net
            /// logger.
            /// </summary>
            public com.daltedor.utils.log.ILogger getLogger(string name)
            {
                return new DefaultILogger(name);
            }

            public void Info(com.daltedor.utils.log.LogEnum level, string msg, Exception ex)
            {
                // Failure maps to log4net Fatal, and a level outside the five checked here is
                // dropped without output.
                if (level == com.daltedor.utils.log.LogEnum.Debug)
                    _log.Debug(msg);
                else if (level == com.daltedor.utils.log.LogEnum.Error)
                    _log.Error(msg);
                else if (level == com.daltedor.utils.log.LogEnum.Failure)
                    _log.Fatal(msg);
                else if (level == com.daltedor.utils.log.LogEnum.Info)
                    _log.Info(msg);
                else if (level == com.daltedor.utils.log.LogEnum.Warning)
                    _log.Warn(msg);
            }

            public bool IsEnabled(com.daltedor.utils.log.LogEnum level)
            {
                if (level == com.daltedor.utils.log.LogEnum.Debug)
                    return _log.IsDebugEnabled;
                else if (level == com.daltedor.utils.log.LogEnum.Error)
                    return _log.IsErrorEnabled;
                else if (level == com.daltedor.utils.log.LogEnum.Failure)
                    return _log.IsFatalEnabled;
                else if (level == com.daltedor.utils.log.LogEnum.Info)
                    return _log.IsInfoEnabled;
                else if (level == com.daltedor.utils.log.LogEnum.Warning)
                    return _log.IsWarnEnabled;
                // Reached only for a level that none of the branches handles, which is reported as
                // disabled.
                return false;
            }
        }
    }
}
