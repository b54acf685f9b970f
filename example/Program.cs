using Microsoft.Extensions.Logging.Abstractions;
using QuaraNo.Common.Mimetype.Extensions;
using QuaraNo.Common.Mimetypes;

// Prints, for each path, the detected type's description and mime type, and the image size where
// the type's tags give one.
var helper = new MimetypeDetectionHelper(MimetypeSettingsHelper.Create(), NullLogger<MimetypeDetectionHelper>.Instance);

foreach (string path in args)
{
    var fileInfo = new FileInfo(path);
    try
    {
        FileType fileType = helper.FindMimetype(fileInfo);
        var size = fileInfo.ImageSize(fileType);
        Console.WriteLine(size == null
            ? $"{path}: {fileType.Description} {fileType.Mimetype}"
            : $"{path}: {fileType.Description} {fileType.Mimetype} {size.Width}x{size.Height}");
    }
    catch (FileNotFoundException ex)
    {
        Console.WriteLine($"{path}: {ex.Message}");
    }
}
