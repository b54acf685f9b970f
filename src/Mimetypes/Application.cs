/*
 * Declares the application file types as shared static FileType instances. Each one pairs an
 * eMimeType value with a canonical MIME string, its extensions, optional alias strings and flags
 * such as MultiPage and DataTable. MimetypeDetectionHelper.GetAllMimetypes collects every public
 * field of this class by reflection, so a new public field here becomes a candidate for MIME and
 * extension lookup with no further registration. The instances are shared by all callers, so
 * changing their lists at run time affects every later lookup.
 */
namespace QuaraNo.Common.Mimetypes;

public class Application
{
    /// <summary>
    /// Fallback type. FindMimetype returns it when no detector finds anything, and FindMimetypeItem
    /// returns it for an empty string. A file command answer equal to its Mimetype is treated as no
    /// answer.
    /// </summary>
    public static FileType OctetStream = new FileType()
    {
        Description = "Unknown",
        eMimeType = eMimeType.OctetStream,
        Mimetype = "application/octet-stream",
        Extensions =
        {
            "bin"
        },
    };

    public static FileType PDF = new FileType()
    {
        Description = "PDF",
        eMimeType = eMimeType.PDF,
        Mimetype = "application/pdf",
        Extensions =
        {
            "pdf",
        },
        MultiPage = true
    };

    /// <summary>
    /// Setting DataTable makes Tables true. Both flags are set here, unlike DBase further down,
    /// which has Multiple false.
    /// </summary>
    public static FileType SQLite = new FileType()
    {
        Description = "SQLite database",
        eMimeType = eMimeType.SQLite,
        Mimetype = "application/x-sqlite3",
        Extensions =
        {
            "sqlite",
            "sqlite3",
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = true,
            HasSchema = true,
        }
    };

    /// <summary>
    /// The alias lets MatchMimetype accept "application/msaccess" as well as the canonical string,
    /// compared case-insensitively.
    /// </summary>
    public static FileType MSAccess = new FileType()
    {
        Description = "Microsoft Access",
        eMimeType = eMimeType.MSAccess,
        Mimetype = "application/x-msaccess",
        Extensions = { "mdb", "accdb", },
        Aliases = { "application/msaccess" },
        DataTable = new FileTypeDataTable()
        {
            Multiple = true,
            HasSchema = true,
        }
    };


    public static FileType MSExcel = new FileType()
    {
        Description = "Microsoft Excel 97-2003",
        eMimeType = eMimeType.MSExcel,
        Mimetype = "application/vnd.ms-excel",
        Extensions =
        {
            "xls"
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = true,
            HasSchema = true,
        },
        MultiPage = true
    };

    /// <summary>
    /// The canonical Mimetype differs from the OpenXML spreadsheet string, which is kept as an
    /// alias. FindMimetypeItem resolves either string to this entry, while ToString and the
    /// implicit string conversion yield the canonical one.
    /// </summary>
    public static FileType MSExcel2007 = new FileType()
    {
        Description = "Microsoft Excel 2007+",
        eMimeType = eMimeType.MSExcel2007,
        Mimetype = "application/vnd.ms-excel2007",
        Extensions =
        {
            "xlsx", "xlst", "xlsm", "xlsb",
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = true,
            HasSchema = true,
        },
        MultiPage = true,
        Aliases =
        {
            "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
        }
    };

    public static FileType MSWord = new FileType()
    {
        Description = "Microsoft Word 97-2003",
        eMimeType = eMimeType.MSWord,
        Mimetype = "application/msword",
        Extensions =
        {
            "doc",
        },
        MultiPage = true
    };

    /// <summary>
    /// Unlike MSExcel2007, the OpenXML string is the canonical Mimetype here. When the file command
    /// reports a zip archive for a .docx file, Normalize resolves it by extension to this entry.
    /// </summary>
    public static FileType MSWord2007 = new FileType()
    {
        Description = "Microsoft Word 2007+",
        eMimeType = eMimeType.MSWord2007,
        Mimetype = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
        Extensions =
        {
            "docx"
        },
        MultiPage = true
    };


    public static FileType Firebird = new FileType()
    {
        Description = "Firebird database",
        eMimeType = eMimeType.Firebird,
        Mimetype = "application/x-sql-firebird",
        Extensions =
        {
            "fdb"
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = true,
            HasSchema = true,
        }
    };

    /// <summary>
    /// Normalize sends a file command answer matching this entry (either string) to the extension
    /// lookup. Zip-based formats such as docx or xlsx therefore resolve to their own entries, and a
    /// plain .zip name lands back here.
    /// </summary>
    public static FileType Zip = new FileType()
    {
        Description = "Zip archive",
        eMimeType = eMimeType.Zip,
        Mimetype = "application/zip",
        Extensions =
        {
            "zip",
        },
        Aliases =
        {
            "application/x-zip",
        }
    };

    /// <summary>
    /// Extension lookup uses only the last extension, so "a.tar.gz" resolves here.
    /// </summary>
    public static FileType Gzip = new FileType()
    {
        Description = "Gzip compressed",
        eMimeType = eMimeType.Gzip,
        Mimetype = "application/x-gzip",
        Extensions =
        {
            "gz",
        },
    };

    public static FileType Rar = new FileType()
    {
        Description = "Rar archive",
        eMimeType = eMimeType.Rar,
        Mimetype = "application/x-rar",
        Extensions =
        {
            "rar",
        },
    };

    /// <summary>
    /// Normalize maps any file command answer starting with "7-zip" straight to this entry, without
    /// consulting the extension.
    /// </summary>
    public static FileType z7z = new FileType()
    {
        Description = "7Zip archive",
        eMimeType = eMimeType.z7z,
        Mimetype = "application/x-7z-compressed",
        Extensions =
        {
            "7z",
        },
    };


    /// <summary>
    /// Mimetype is the bare word "dbase", and Normalize maps command answers beginning with "dbase"
    /// to this entry. Multiple is false here, unlike the other table-bearing entries in this class.
    /// </summary>
    public static FileType DBase = new FileType()
    {
        Description = "DBase",
        eMimeType = eMimeType.DBase,
        Mimetype = "dbase",
        Extensions =
        {
            "dbf"
        },
        DataTable = new FileTypeDataTable()
        {
            Multiple = false,
            HasSchema = true,
        }
    };

    public static FileType TrueTypeFont = new FileType()
    {
        Description = "Truetype font",
        eMimeType = eMimeType.TrueTypeFont,
        Mimetype = "application/x-font-ttf",
        Extensions =
        {
            "ttf",
        },
    };
    
    public static FileType OpenDocumentGraphic = new FileType()
    {
        Description = "OpenDocumentGraphic",
        eMimeType = eMimeType.OpenDocumentGraphic,
        Mimetype = "application/vnd.oasis.opendocument.graphics",
        Extensions =
        {
            "odg",
        },
    };
    
    public static FileType OpenDocumentText = new FileType()
    {
        Description = "OpenDocument",
        eMimeType = eMimeType.OpenDocumentText,
        Mimetype = "application/vnd.oasis.opendocument.text",
        Extensions =
        {
            "odt",
        },
        MultiPage = true,
    };
    
    /// <summary>
    /// Shares eMimeType.OpenDocumentText with the entry above, so FindMimetypeItem by enum value
    /// returns whichever of the two comes first in MimetypeList. String and extension lookups still
    /// tell them apart.
    /// </summary>
    public static FileType OpenDocumentTextTemplate = new FileType()
    {
        Description = "OpenDocument Text Template",
        eMimeType = eMimeType.OpenDocumentText,
        Mimetype = "application/vnd.oasis.opendocument.text-template",
        Extensions =
        {
            "ott",
        },
        MultiPage = true,
    };
    
    public static FileType OpenDocumentSpreadsheet = new FileType()
    {
        Description = "OpenDocument Spreadsheet",
        eMimeType = eMimeType.OpenDocumentSpreadsheet,
        Mimetype = "application/vnd.oasis.opendocument.spreadsheet",
        Extensions =
        {
            "ods",
        },
        MultiPage = true,
    };
    
    public static FileType OpenDocumentSpreadsheetTemplate = new FileType()
    {
        Description = "OpenDocument Spreadsheet Template",
        eMimeType = eMimeType.OpenDocumentSpreadsheetTemplate,
        Mimetype = "application/vnd.oasis.opendocument.spreadsheet-template",
        Extensions =
        {
            "ots",
        },
        MultiPage = true,
    };

    /// <summary>
    /// MultiPage false equals the FileType default.
    /// </summary>
    public static FileType MsOutlookMessage = new FileType()
     {
         Description = "ms-outlook-message",
         eMimeType = eMimeType.MsOutlookMessage,
         Mimetype = "application/vnd.ms-outlook",
         Extensions =
         {
             "msg"
         },
         MultiPage = false,
     };
}
