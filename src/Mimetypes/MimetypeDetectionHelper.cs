/*
 * Resolves a file to one of the known FileType entries by trying detectors in a fixed order:
 * TagLib parsing, the external file command, the file extension, and finally the raw command
 * answer, falling back to Application.OctetStream. The candidate list is built once in the
 * constructor by reflection over the static type catalogues. Every string, enum and extension
 * lookup returns the first match in that list. Normalize sits between the command and the
 * catalogue and sends coarse command answers back to the extension. A separate magic-byte check
 * compares the file's first bytes against a small signature table.
 */
using System.Reflection;
using System.Text;
using Microsoft.Extensions.Logging;
using TagLib;
using TagLib.Gif;
using TagLib.Jpeg;
using TagLib.Mpeg4;
using TagLib.Tiff;
using Application = QuaraNo.Common.Mimetypes.Application;
using Image = QuaraNo.Common.Mimetypes.Image;
using Text = QuaraNo.Common.Mimetypes.Text;

namespace QuaraNo.Common.Mimetypes;

public class MimetypeDetectionHelper
{
    public readonly ILogger Logger;

    /// <summary>
    /// Keyed by the concrete TagLib file class. It is consulted before TaglibstringMimetype, so a
    /// known class wins over the MIME string TagLib reports.
    /// </summary>
    public readonly Dictionary<Type, FileType> TaglibFiletypeMimetype = new Dictionary<Type, FileType>
    {
        { typeof(TagLib.Png.File), Image.Png },
        { typeof(TagLib.Jpeg.File), Image.Jpg },
        { typeof(TagLib.Tiff.File), Image.Tiff },
        { typeof(TagLib.Gif.File), Image.Gif },
        { typeof(TagLib.Mpeg.File), Audio.Mpeg },
        { typeof(TagLib.Mpeg4.File), Audio.Mpeg },
    };

    /// <summary>
    /// A "taglib/bin" result maps to null. FetchFileTypeByTagfile and FetchMimetypeByTagfile then
    /// both return null rather than a type or the raw TagLib string, so detection moves on to the
    /// next step.
    /// </summary>
    public readonly Dictionary<string, FileType?> TaglibstringMimetype = new Dictionary<string, FileType?>
    {
        { "taglib/bin", null },
        { "taglib/png", Image.Png },
        { "taglib/jpg", Image.Jpg },
        { "taglib/tiff", Image.Tiff },
        { "taglib/gif", Image.Gif },
        { "taglib/mpeg", Audio.Mpeg },
        { "taglib/svg", Image.SVG },
        { "taglib/svgz", Image.SVG },
    };

    /// <summary>
    /// Byte-array keys compare by reference, so this table is only iterated and never looked up by
    /// key.
    /// </summary>
    private readonly Dictionary<byte[], FileType> _mimetypeMagicBytes = new Dictionary<byte[], FileType>
    {
        { new byte[] { 0xFF, 0xD8, 0xFF }, Image.Jpg },
        {
            new byte[]
                { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52 },
            Image.Png
        },
        { "BM"u8.ToArray(), Image.BMP },
        { "GIF8"u8.ToArray(), Image.Gif }
    };


    public MimetypeDetectionHelper(MimetypeSettingsHelper mimetypeSettingsHelper,
        ILogger<MimetypeDetectionHelper> logger)
    {
        Logger = logger;
        Settings = mimetypeSettingsHelper;
        MimetypeList = GetAllMimetypes();

        // Reads Settings, so it must follow the assignment above.
        this.FileCommand = new FileCommand() { WindowsCygwinBinPathStorage = Settings.CygwinPath };
    }

    /// <summary>
    /// Collects every public field of the five catalogue classes in this order, so for a shared
    /// extension such as "eml" the Text entry comes before Message's. The as-cast assumes those
    /// fields are all FileType; any other public field would add a null.
    /// </summary>
    public static List<FileType> GetAllMimetypes()
    {
        var mimetypeList = new List<FileType>();

        foreach (Type type in new Type[] { typeof(Application), typeof(Image), typeof(Text), typeof(Audio), typeof(Message) } )
        {
            foreach (FieldInfo fi in type.GetFields())
            {
                mimetypeList.Add(fi.GetValue(null) as FileType);
            }
        }

        return mimetypeList;
    }

    public virtual MimetypeSettingsHelper Settings { get; private set; }
    public virtual FileCommand FileCommand { get; private set; }


    public virtual List<FileType> MimetypeList { get; private set; }

    public virtual FileType FindMimetype(FileInfo fi)
    {
        return FindMimetype(fi, true);
    }

    public virtual FileType FindMimetype(FileInfo fi, bool AllowDetectionByFilename)
    {
        return FindMimetype(fi, AllowDetectionByFilename, true);
    }

    public virtual string FetchMimetypeWithFileCmd(FileInfo fi)
    {
        return FileCommand.GetMimeTypeString(fi);
    }

    public virtual FileType FindMimetype(FileInfo fi, bool AllowDetectionByFilename, bool AllowTagLibDetection)
    {
        FileType? matchingMimetype = null;
        string? fetchMimetypeStr = null;
        if (!fi.Exists)
        {
            throw new FileNotFoundException(fi.FullName);
        }

        // A TagLib result returns at once, skipping the command and extension steps.
        if (AllowTagLibDetection)
        {
            FileType match = FetchFileTypeByTagfile(fi);
            if (match != null)
            {
                return match;
            }
        }

        //try command from sourceforge
        if (this.FileCommand.Available)
        {
            string mimetypestr = FetchMimetypeWithFileCmd(fi);
            if (mimetypestr != null)
            {
                // An octet-stream answer counts as no answer, so the extension step below still
                // runs.
                fetchMimetypeStr =
                    (!string.Equals(mimetypestr, Application.OctetStream.Mimetype,
                        StringComparison.OrdinalIgnoreCase))
                        ? mimetypestr
                        : null;
            }
        }

        //try detection by filename
        if (string.IsNullOrEmpty(fetchMimetypeStr) && AllowDetectionByFilename)
        {
            // Only reached when the command gave nothing usable; an unknown extension leaves the
            // result null for the steps below.
            matchingMimetype = FindMimetypeByExtension(fi);
        }


        // Coarse command answers (office, plain text, zip) are resolved by the extension.
        if (!string.IsNullOrEmpty(fetchMimetypeStr) && AllowDetectionByFilename && matchingMimetype == null)
        {   
                // Example: the command reports "application/zip" for "report.docx". Normalize
                // matches Zip, looks up "docx" and returns MSWord2007.
                matchingMimetype = Normalize(fetchMimetypeStr, fi);
        }


        //try finding mimetype as it was returned
        if (matchingMimetype == null && !string.IsNullOrEmpty(fetchMimetypeStr))
        {
            // Without filename detection Normalize is skipped, so "application/zip" resolves
            // straight to Zip. Aliases also match here, so "image/bmp" gives BMP.
            matchingMimetype = FindMimetypeItem(fetchMimetypeStr);
        }

        return matchingMimetype ?? Application.OctetStream;
    }

    public virtual Encoding DetectEncoding(FileInfo fi)
    {
        return FileCommand.DetectEncoding(fi);
    }
    public virtual FileType? ValidateMimeTypeMagicBytes(FileInfo fi)
    {
        // Sized to the longest signature so that one read covers every entry; each entry then
        // compares only a prefix of its own length.
        int maxMimetypeByteLength = _mimetypeMagicBytes.Max(m => m.Key.Length);
        var buffer = new byte[maxMimetypeByteLength];
        using (var fs = fi.OpenRead())
        {
            // A shorter file leaves zeros at the end, which end no signature.
            fs.ReadAtLeast(buffer, maxMimetypeByteLength, throwOnEndOfStream: false);
        }

        var match = _mimetypeMagicBytes.FirstOrDefault((m => buffer.Take(m.Key.Length).SequenceEqual(m.Key)));
        // With no match, FirstOrDefault yields a default pair whose Value is null.
        return match.Value;
    }

    public virtual FileType? FetchFileTypeByTagfile(FileInfo fi)
    {
        try
        {
            // TagLib throws UnsupportedFormatException for formats it cannot parse. That case is
            // logged at debug level and any other failure as an error; both return null so the
            // caller tries the next detector.
            TagLib.File? taglibfile = TagLib.File.Create(fi.FullName);
            if (taglibfile != null)
            {
                Type taglibType = taglibfile.GetType();
                return TaglibFiletypeMimetype.TryGetValue(taglibType, out var match)
                    ? match
                    : TaglibstringMimetype.TryGetValue(taglibfile.MimeType, out var stringMatch)
                        ? stringMatch
                        : null;
            }
        }
        catch (UnsupportedFormatException usfex)
        {
            Logger?.LogDebug(usfex, usfex.Message);
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, ex.Message);
        }

        return null;
    }

    public virtual string? FetchMimetypeByTagfile(FileInfo fi)
    {
        try
        {
            TagLib.File? taglibfile = TagLib.File.Create(fi.FullName);
            if (taglibfile != null)
            {
                Type taglibType = taglibfile.GetType();
                // Unlike FetchFileTypeByTagfile, an unmapped TagLib string is returned as it is
                // rather than as null.
                return TaglibFiletypeMimetype.TryGetValue(taglibType, out var match)
                    ? match.Mimetype
                    : TaglibstringMimetype.TryGetValue(taglibfile.MimeType, out var stringMatch)
                        ? stringMatch?.Mimetype
                        : taglibfile.MimeType;
            }
        }
        catch (UnsupportedFormatException usfex)
        {
            Logger?.LogDebug(usfex, usfex.Message);
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, ex.Message);
        }

        return null;
    }

    public virtual FileType FindMimetypeItem(string mimetype)
    {
        // An empty string gives OctetStream, but a string that matches no entry gives null.
        if (string.IsNullOrEmpty(mimetype)) return Application.OctetStream;


        return MimetypeList
            .FirstOrDefault((item) =>
                item.MatchMimetype(mimetype));
    }

    public virtual FileType? FindMimetypeItem(eMimeType mimetype)
    {
        return MimetypeList
            .FirstOrDefault((i) => i.eMimeType == mimetype);
    }

    public virtual FileType? FindMimetypeByExtension(FileInfo fi)
    {
        return FindMimetypeByExtension(fi.Name);
    }

    public virtual FileType FindMimetypeByExtension(string filename)
    {
        // Path.GetExtension keeps the dot and takes only the last segment: "a.tar.gz" gives ".gz",
        // which is stripped to "gz" for MatchesExtension. A name without an extension returns
        // null.
        string? extension = Path.GetExtension(filename);
        if (extension != null && !string.IsNullOrEmpty(extension))
        {
            if (extension.StartsWith('.'))
                extension = extension.Substring(1);
            return MimetypeList.FirstOrDefault(fileType => fileType.MatchesExtension(extension));
        }

        return null;
    }

    /// <summary>
    /// Normalizes the specified mimestr into a known filetype (from the MimetypeList).
    /// Normalize accepts null values for mimestr; it returns null when the file does not exist.
    /// 
    /// If the mimetype string is empty
    ///  - try to resolve by detecting the extension
    /// If the mimetype string is not empty
    ///  - office documents, plain text and zip archives are resolved by the extension
    ///  - dbase and 7-zip are mapped to their known filetypes
    /// </summary>
    /// <param name="mimestr"></param>
    /// <param name="fi"></param>
    /// <returns></returns>
    public virtual FileType? Normalize(string? mimestr, FileInfo? fi)
    {
        FileType? fileType = null;
        if (fi is not { Exists: true }) return null;

        if (string.IsNullOrEmpty(mimestr))
        {
            fileType = FindMimetypeByExtension(fi);
        }


        if (fileType == null && !string.IsNullOrEmpty(mimestr))
        {
            // Lowercased so the case-sensitive StartsWith and IndexOf tests below match any
            // casing.
            mimestr = mimestr.ToLower();
            if (mimestr.StartsWith("\\012-") ||
                mimestr.StartsWith("application/msword") ||
                mimestr.IndexOf("microsoft office document", StringComparison.Ordinal) >= 0 ||
                mimestr.StartsWith("application/vnd.ms-office"))
            {
                // These extension branches return null when the extension is unknown; FindMimetype
                // then tries the raw string with FindMimetypeItem.
                fileType = FindMimetypeByExtension(fi);
            }
            else if (Text.Plain.MatchMimetype(mimestr))
            {
                // Example: "text/plain" for "data.csv" resolves to Text.Csv.
                fileType = FindMimetypeByExtension(fi);
            }
            else if (mimestr.StartsWith("dbase"))
            {
                fileType = Application.DBase;
            }
            else if (mimestr.StartsWith("7-zip"))
            {
                fileType = Application.z7z;
            } else if (Application.Zip.MatchMimetype(mimestr))
            {
                fileType = FindMimetypeByExtension(fi);
            }
        }

        // Answers that match no branch return null.
        return fileType;
    }
}
