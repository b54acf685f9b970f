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
    /// The default is a home-relative path; a leading "~" is expanded to the user's home folder,
    /// which Windows does not do itself, to find file.exe there.
    /// </summary>
    [ConfigurationSetting(AppSetting = "CygwinPath", DefaultValue = "~/bin/cygwin/bin")]
    public string CygwinPath
    {
        get;
        protected set => field = value.StartsWith('~')
            ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + value.Substring(1)
            : value;
    }

    /// <summary>
    /// Built with the private constructor, so no configuration is bound.
    /// </summary>
    public static MimetypeSettingsHelper Create()
    {
        return new MimetypeSettingsHelper();
    }
}
