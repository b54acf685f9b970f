/*
 * Checks catalogue lookups on the shared helper: mime type strings ignore case and accept aliases,
 * the enum finds the same item, extensions ignore case, and Image.Match takes either an extension
 * or a main mime type.
 */
using QuaraNo.Common.Mimetypes;
using Application = QuaraNo.Common.Mimetypes.Application;

namespace Mimetypes.Tests;

public class CatalogueTests : TestFiles
{
    [Fact]
    public void FindMimetypeItem_ByStringAliasAndEnum()
    {
        Assert.Same(Image.Gif, Helper.FindMimetypeItem("IMAGE/GIF"));
        Assert.Same(Application.Zip, Helper.FindMimetypeItem("application/x-zip"));
        Assert.Same(Application.SQLite, Helper.FindMimetypeItem(eMimeType.SQLite));
        // An empty string gives OctetStream, while an unknown type gives null.
        Assert.Same(Application.OctetStream, Helper.FindMimetypeItem(""));
        Assert.Null(Helper.FindMimetypeItem("application/x-nothing"));
    }

    [Fact]
    public void FindMimetypeByExtension_IgnoresCaseAndTakesFirstEntry()
    {
        Assert.Same(Image.Jpg, Helper.FindMimetypeByExtension("PHOTO.JPEG"));
        Assert.Same(Text.Rfc822Headers, Helper.FindMimetypeByExtension("mail.eml"));
        Assert.Null(Helper.FindMimetypeByExtension("README"));
    }

    [Fact]
    public void ImageMatch_ByExtensionOrMainMimetype()
    {
        Assert.Same(Image.Tiff, Image.Match("tif"));
        Assert.Same(Image.Webp, Image.Match("image/webp"));
        // Bmp is expected to be outside the Image matches.
        Assert.Null(Image.Match("image/bmp"));
    }
}
