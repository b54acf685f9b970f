/*
 * Declares the signature that per-type tag readers share and the list of file kinds the library
 * recognizes. A handler receives the file and its type and returns an untyped tag object, which
 * callers cast to the interface they need, such as IImageSize.
 */
using System.IO;


using Microsoft.Extensions.Configuration;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;


/*
    https://developer.apple.com/library/content/technotes/tn2150/_index.html
    https://www.freeformatter.com/mime-types-list.html#ref-mime-types-list
    https://mimedb.com/#ref-mime-types-list
 */


namespace QuaraNo.Common.Mimetypes
{
    /// <summary>
    /// ImageTags.GetProperties and MPEGTags.GetProperties both match this signature; exceptions
    /// they raise are not caught here.
    /// </summary>
    public delegate object FileTagsHandler(FileInfo fi, FileType ft);

    /// <summary>
    /// OctetStream is 0, so an unset eMimeType value means OctetStream, and each later member takes
    /// the next integer; inserting a member mid-list shifts every stored number after it.
    /// </summary>
    public enum eMimeType
    {
        // None
        OctetStream = 0,

        // Pdf
        PDF,

        // Databases
        SQLite,
        MSAccess,


        // MsOffice
        MSExcel,
        MSExcel2007,
        MSWord,
        MSWord2007,

        Firebird,
        DBase,

        // Fonts
        TrueTypeFont,

        // OpenOffice
        OpenDocumentGraphic,
        OpenDocumentText,
        OpenDocumentSpreadsheet,
        OpenDocumentSpreadsheetTemplate,

        // Archives
        MsOutlookMessage,
        Zip,
        Gzip,
        Rar,
        z7z,

        // Images
        ImagePng,
        ImageGif,
        ImageJpg,
        ImageHeic,
        ImageSVG,
        ImageBMP,
        ImageTiff,
        ImageIcon,
        ImageWebp,

        // Text
        Json,
        TextPlain,
        TextCSV,
        Xml,
        Html,
        SourceCode,
        TextRfc822Headers,

        // Audio
        AudioMPEG,
        AudioFlac,
        AudioWAV,

        rfc822,

        // Others
        /// <summary>
        /// Unknown is last, so it always has the highest value.
        /// </summary>
        Unknown
    }
}
