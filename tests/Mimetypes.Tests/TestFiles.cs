using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using QuaraNo.Common.Mimetypes;

namespace Mimetypes.Tests;

/// <summary>
/// A temporary folder for the files a test makes, and the detection helper as a caller builds it.
/// </summary>
public abstract class TestFiles : IDisposable
{
    /// <summary>
    /// A 3x2 RGB PNG with valid chunk checksums.
    /// </summary>
    private static readonly byte[] PngBytes =
    {
        0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
        0x00, 0x00, 0x00, 0x03, 0x00, 0x00, 0x00, 0x02, 0x08, 0x02, 0x00, 0x00, 0x00, 0x12, 0x16, 0xF1,
        0x4D, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0xC0, 0x04, 0x00,
        0x00, 0x14, 0x00, 0x01, 0x7D, 0xFE, 0x1E, 0xEE, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
        0xAE, 0x42, 0x60, 0x82,
    };

    private readonly DirectoryInfo _folder = Directory.CreateTempSubdirectory("mimetypes-tests");

    protected readonly MimetypeDetectionHelper Helper =
        new(MimetypeSettingsHelper.Create(), NullLogger<MimetypeDetectionHelper>.Instance);

    protected FileInfo Write(string name, byte[] bytes)
    {
        var fileInfo = new FileInfo(Path.Combine(_folder.FullName, name));
        File.WriteAllBytes(fileInfo.FullName, bytes);
        return fileInfo;
    }

    protected FileInfo WriteText(string name, string text, Encoding? encoding = null)
    {
        return Write(name, (encoding ?? new UTF8Encoding(false)).GetBytes(text));
    }

    protected FileInfo Png(string name = "image.png") => Write(name, PngBytes);

    /// <summary>
    /// Forty MPEG-1 layer III frames of silence at 128 kbit/s and 44.1 kHz, 417 bytes each.
    /// </summary>
    protected FileInfo Mp3(string name = "song.mp3")
    {
        var frame = new byte[417];
        new byte[] { 0xFF, 0xFB, 0x90, 0x00 }.CopyTo(frame, 0);
        return Write(name, Enumerable.Repeat(frame, 40).SelectMany(b => b).ToArray());
    }

    protected FileInfo Missing() => new(Path.Combine(_folder.FullName, "missing.txt"));

    public void Dispose() => _folder.Delete(true);
}
