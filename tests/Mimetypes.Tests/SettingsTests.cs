/*
 * Checks that the Cygwin path is read from the Mimetypes section and falls back to a default under
 * the user profile when that section lacks the key.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using QuaraNo.Common.Mimetypes;

namespace Mimetypes.Tests;

public class SettingsTests
{
    private static MimetypeDetectionHelper HelperWith(Dictionary<string, string?> settings)
    {
        IConfiguration configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        return new MimetypeDetectionHelper(new MimetypeSettingsHelper(configuration),
            NullLogger<MimetypeDetectionHelper>.Instance);
    }

    [Fact]
    public void CygwinPath_ComesFromSectionOrDefault()
    {
        var configured = HelperWith(new() { ["Mimetypes:CygwinPath"] = "/opt/cygwin/bin" });
        // The key sits under another section and is ignored, so the default applies.
        var unset = HelperWith(new() { ["Other:CygwinPath"] = "/elsewhere" });

        Assert.Equal("/opt/cygwin/bin", configured.FileCommand.WindowsCygwinBinPathStorage);
        // GetFullPath normalises the stored default, so its exact spelling need not match.
        Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "bin", "cygwin", "bin"),
            Path.GetFullPath(unset.FileCommand.WindowsCygwinBinPathStorage!));
    }
}
