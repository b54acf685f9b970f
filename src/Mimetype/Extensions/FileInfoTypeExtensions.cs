/*
 * Gets an image's pixel size by running the file type's tag handler and keeping the result only if
 * it implements IImageSize.
 */
using System.IO;

using QuaraNo.Common.Mimetypes.Tags;
using QuaraNo.Common.Mimetypes;

namespace QuaraNo.Common.Mimetype.Extensions
{
    public static class FileInfoTypeExtensions
    {
        public static IImageSize? ImageSize(this FileInfo fileInfo, FileType fileType)
        {
            // Returns null when the type has no handler or its result lacks a size, such as an
            // MPEGTags object.
            return fileType.TagHandler?.Invoke(fileInfo, fileType) as IImageSize;
        }
    }
}
