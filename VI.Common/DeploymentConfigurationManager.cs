using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;

namespace VI.Common
{
    /// <summary>
    /// The deployment settings of one component: the section named after the component in the running program's config file,
    /// declared with the type System.Configuration.AppSettingsSection and holding &lt;add key="..." value="..." /&gt; entries.
    /// </summary>
    public class DeploymentConfigurationManager
    {
        private readonly string _componentName;
        private readonly KeyValueConfigurationCollection _properties;

        public DeploymentConfigurationManager(string componentName)
        {
            _componentName = componentName;
            var section = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection(componentName) as AppSettingsSection;
            _properties = section?.Settings ?? new KeyValueConfigurationCollection();
        }

        public T GetProperty<T>(string name)
        {
            var value = _properties[name]?.Value;
            if (value == null)
            {
                throw new KeyNotFoundException(string.Format("Setting '{0}' of '{1}' is not configured", name, _componentName));
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public T GetPropertyOrDefault<T>(string name, T defaultValue)
        {
            return _properties[name] == null ? defaultValue : GetProperty<T>(name);
        }
    }
}
