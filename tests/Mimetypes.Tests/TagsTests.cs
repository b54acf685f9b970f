/*
 * Checks reading tags from files: image size for images only, and MPEG title, album, artist and
 * duration as written by TagLib.
 */
using QuaraNo.Common.Mimetype.Extensions;
using QuaraNo.Common.Mimetypes;
using QuaraNo.Common.Mimetypes.Tags;

namespace Mimetypes.Tests;

public class TagsTests : TestFiles
{
    [Fact]
    public void GetImageProperties_GivesSizeOfImagesOnly()
    {
        FileInfo png = Png();
        FileInfo mp3 = Mp3();

        ImageTags? tags = Image.Png.GetImageProperties(png);
        Assert.Equal((3, 2), (tags!.Width, tags.Height));
        // Asking an audio type for image properties throws, while the ImageSize extension gives
        // null instead.
        Assert.Throws<Exception>(() => Audio.Mpeg.GetImageProperties(mp3));
        Assert.Null(mp3.ImageSize(Audio.Mpeg));
    }

    [Fact]
    public void MpegTags_ReadsWhatTagLibWrote()
    {
        FileInfo mp3 = Mp3();
        using (var file = TagLib.File.Create(mp3.FullName))
        {
            file.Tag.Title = "Silence";
            file.Tag.Album = "Quiet";
            file.Tag.Performers = new[] { "Nobody" };
            file.Save();
        }

        // The using block closes the saved file before it is read back.
        var tags = Assert.IsType<MPEGTags>(Audio.Mpeg.Tags(mp3));
        Assert.Equal(("Silence", "Quiet", "Nobody"), (tags.Title, tags.Album, tags.Artist));
        Assert.True(tags.Duration > 0);
    }
}
