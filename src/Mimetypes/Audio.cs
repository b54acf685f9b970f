/*
 * Declares the audio file types as static FileType instances collected by GetAllMimetypes; only
 * Mpeg has a tag handler.
 */
using QuaraNo.Common.Mimetypes.Tags;

namespace QuaraNo.Common.Mimetypes;

public class Audio
{
    /// <summary>
    /// Both the TagLib MPEG and MPEG-4 file classes map here, and the "taglib/mp3" alias makes
    /// MatchMimetype accept that string.
    /// </summary>
    public static FileType Mpeg = new FileType()
    {
        Description = "MPEG",
        eMimeType = eMimeType.AudioMPEG,
        Mimetype = "audio/mpeg",
        Extensions =
        {
            "mp3"
        },
        TagHandler = MPEGTags.GetProperties,
        Aliases = { "taglib/mp3" }
    };

    public static FileType Flac = new FileType()
    {
        Description = "Flac",
        eMimeType = eMimeType.AudioFlac,
        Mimetype = "audio/x-flac",
        Extensions =
        {
            "flac",
        },
    };

    public static FileType Wav = new FileType()
    {
        Description = "WAV",
        eMimeType = eMimeType.AudioWAV,
        Mimetype = "audio/wav",
        Extensions =
        {
            "wav",
        },
    };
}
