using System.Reflection;
using Microsoft.Extensions.Configuration;

namespace QuaraNo.Common.Configuration;

/// <summary>
/// Base of the settings helpers: binds each property that carries a ConfigurationSettingAttribute
/// from one section of the configuration.
/// </summary>
public abstract class SettingsHelperBase
{
    /// <summary>
    /// Binds nothing, so every setting keeps its type's default.
    /// </summary>
    protected SettingsHelperBase()
    {
    }

    protected SettingsHelperBase(string section, IConfiguration configuration)
    {
        IConfigurationSection configurationSection = configuration.GetSection(section);
        foreach (PropertyInfo property in GetType().GetProperties())
        {
            var setting = property.GetCustomAttribute<ConfigurationSettingAttribute>();
            if (setting != null)
            {
                property.SetValue(this, configurationSection[setting.AppSetting] ?? setting.DefaultValue);
            }
        }
    }
}
