namespace QuaraNo.Common.Configuration;

/// <summary>
/// Marks a property of a SettingsHelperBase as bound to the key AppSetting of its configuration
/// section, with DefaultValue when the key is missing.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ConfigurationSettingAttribute : Attribute
{
    public string AppSetting { get; set; } = string.Empty;

    public string? DefaultValue { get; set; }
}
