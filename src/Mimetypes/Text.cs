/*
 * Declares the text-based file types that GetAllMimetypes collects by reflection. Normalize also
 * uses Plain to recognise plain-text command answers.
 */
namespace QuaraNo.Common.Mimetypes;

public class Text
{
    /// <summary>
    /// DataTable is set, so Tables is true, with HasSchema left at its false default.
    /// </summary>
    public static FileType Plain = new FileType()
    {
        Description = "Plain text",
        eMimeType = eMimeType.TextPlain,
        Mimetype = "text/plain",
        Extensions =
        {
            "txt"
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = false
        }
    };

    /// <summary>
    /// Shares "eml" with Message.rfc822. Since GetAllMimetypes scans Text first, extension lookup
    /// returns this entry for .eml files.
    /// </summary>
    public static FileType Rfc822Headers = new FileType()
    {
        Description = "RFC822 headers",
        eMimeType = eMimeType.TextRfc822Headers,
        Mimetype = "text/rfc822-headers",
        Extensions =
        {
            "eml"
        },
    };

    public static FileType Xml = new FileType()
    {
        Description = "Xml",
        eMimeType = eMimeType.Xml,
        Mimetype = "text/xml",
        Extensions =
        {
            "xml"
        }
    };

    public static FileType Html = new FileType()
    {
        Description = "Html",
        eMimeType = eMimeType.Html,
        Mimetype = "text/html",
        Extensions =
        {
            "html",
            "htm",
            "xhtml",
        }
    };

    /// <summary>
    /// "tab" files resolve here as well, so both extensions yield text/csv.
    /// </summary>
    public static FileType Csv = new FileType()
    {
        Description = "CSV",
        eMimeType = eMimeType.TextCSV,
        Mimetype = "text/csv",
        Extensions =
        {
            "csv",
            "tab",
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = false,
            HasSchema = false,
        }
    };

    /// <summary>
    /// "h", "cpp" and "c++" belong to the C++ entry.
    /// </summary>
    public static FileType CSrc = new FileType()
    {
        Description = "C sourcecode",
        eMimeType = eMimeType.SourceCode,
        Mimetype = "text/x-c",
        Extensions =
        {
            "c",
        },
    };

    /// <summary>
    /// Shares eMimeType.SourceCode with CSrc, so a lookup by that enum value returns whichever
    /// comes first in MimetypeList.
    /// </summary>
    public static FileType CppSrc = new FileType()
    {
        Description = "C++ Sourcecode",
        eMimeType = eMimeType.SourceCode,
        Mimetype = "text/x-c++",
        Extensions =
        {
            "h",
            "cpp",
            "c++",
        },
    };

    /// <summary>
    /// With no extensions, this entry is reached only by MIME string, never by extension lookup.
    /// </summary>
    public static FileType Json = new FileType()
    {
        Description = "Json",
        eMimeType = eMimeType.Json,
        Mimetype = "text/json",
    };
}
