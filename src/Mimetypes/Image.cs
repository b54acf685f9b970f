/*
 * Declares the image file types and a lookup over a subset of them. List builds a fresh list on
 * each read, and Match walks it in that order, so the first entry whose extension or canonical
 * MIME string fits wins.
 */
using QuaraNo.Common.Mimetypes.Tags;

namespace QuaraNo.Common.Mimetypes;

public class Image
{
    /// <summary>
    /// Heic is not included, so Match and GetImageProperties do not treat it as an image. Callers
    /// may change the returned list without affecting later reads.
    /// </summary>
    public static List<FileType> List
    {
        get
        {
            return new List<FileType>()
            {
                Png,
                Gif,
                Jpg,
                SVG,
                BMP,
                Tiff,
                Icon,
                Webp,
            };
        }
    }

    /// <summary>
    /// Checks each entry's extension before its Mimetype, so "jpeg" and "image/jpeg" both return
    /// Jpg. Aliases are not consulted, so "image/bmp" returns null. The input must not carry a
    /// leading dot.
    /// </summary>
    public static FileType? Match(string matchString)
    {
        foreach (var item in Image.List)
        {
            if (item.MatchesExtension(matchString))
                return item;
            if (item.Mimetype.Equals(matchString, StringComparison.OrdinalIgnoreCase))
                return item;
        }

        return null;
    }

    public static FileType Png = new FileType()
    {
        Description = "Png",
        eMimeType = eMimeType.ImagePng,
        Mimetype = "image/png",
        Extensions =
        {
            "png"
        },
        TagHandler = ImageTags.GetProperties
    };

    public static FileType Gif = new FileType()
    {
        Description = "Gif",
        eMimeType = eMimeType.ImageGif,
        Mimetype = "image/gif",
        Extensions =
        {
            "gif"
        },
        TagHandler = ImageTags.GetProperties

    };
    public static FileType Heic = new FileType()
    {
        Description = "image/heif",
        eMimeType = eMimeType.ImageHeic,
        Mimetype = "image/heic",
        Extensions =
        {
            "heic",
            "heif"
        },
        TagHandler = ImageTags.GetProperties
    };
    public static FileType Jpg = new FileType()
    {
        Description = "Jpg",
        eMimeType = eMimeType.ImageJpg,
        Mimetype = "image/jpeg",
        Extensions =
        {
            "jpg",
            "jpeg"
        },
        TagHandler = ImageTags.GetProperties
    };

    /// <summary>
    /// SVG, BMP, Icon and Webp have no tag handler, so Tags returns null for them.
    /// </summary>
    public static FileType SVG = new FileType()
    {
        Description = "Svg",
        eMimeType = eMimeType.ImageSVG,
        Mimetype = "image/svg+xml",
        Extensions =
        {
            "svg"
        },
    };
    
    /// <summary>
    /// The aliases let FindMimetypeItem resolve other common BMP strings to this entry, though
    /// Image.Match ignores them.
    /// </summary>
    public static FileType BMP = new FileType()
    {
        Description = "Bmp",
        eMimeType = eMimeType.ImageBMP,
        Mimetype = "image/x-ms-bmp",
        Aliases =
        {
            "image/bmp",
            "image/x-windows-bmp",
        },
        Extensions =
        {
            "bmp"
        },
    };
    /// <summary>
    /// The only image entry with MultiPage set.
    /// </summary>
    public static FileType Tiff = new FileType()
    {
        Description = "Tiff",
        eMimeType = eMimeType.ImageTiff,
        Mimetype = "image/tiff",
        Extensions =
        {
            "tif",
            "tiff"
        },
        MultiPage = true,
        TagHandler = ImageTags.GetProperties
    };

    public static FileType Icon = new FileType()
    {
        Description = "Icon",
        eMimeType = eMimeType.ImageIcon,
        Mimetype = "image/x-ico",
        Extensions =
        {
            "ico"
        },
    };

    public static FileType Webp = new FileType()
    {
        Description = "Webp",
        eMimeType = eMimeType.ImageWebp,
        Mimetype = "image/webp",
        Extensions =
        {
            "webp"
        },
    };
}
