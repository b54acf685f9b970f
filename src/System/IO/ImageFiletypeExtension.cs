/*
 * Reads image tags for a FileType, rejecting any instance not in Image.List by reference, then
 * casting the handler's result to ImageTags.
 */
using QuaraNo.Common.Mimetypes;
using QuaraNo.Common.Mimetypes.Tags;

namespace System.IO;

public static class ImageFiletypeExtension
{
    public static ImageTags? GetImageProperties(this FileType filetype, FileInfo fileInfo)
    {
        if (!Image.List.Contains(filetype))
        {
            throw new Exception("Filetype is not an image");
        }

        return filetype.Tags(fileInfo) as ImageTags;
    }
}
