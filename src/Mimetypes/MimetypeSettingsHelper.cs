using Microsoft.Extensions.Configuration;
using QuaraNo.Common.Configuration;


namespace QuaraNo.Common.Mimetypes;

public class MimetypeSettingsHelper : SettingsHelperBase
{
    public const string MimetypeSettings = "Mimetypes";


    private MimetypeSettingsHelper()
    {
    }

    public MimetypeSettingsHelper(IConfiguration configuration)
        : base(MimetypeSettings, configuration)
    {
    }

    /// <summary>
    /// The default is a home-relative path and is used as given to find file.exe on Windows.
    /// </summary>
    [ConfigurationSetting(AppSetting = "CygwinPath", DefaultValue = "~/bin/cygwin/bin")]
    public string CygwinPath { get; protected set; }

    /// <summary>
    /// Built with the private constructor, so no configuration is bound.
    /// </summary>
    public static MimetypeSettingsHelper Create()
    {
        return new MimetypeSettingsHelper();
    }
}
