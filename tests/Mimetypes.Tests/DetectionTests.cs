/*
 * Checks the detection helper on files written to the test folder: whole detection, the fallback
 * when the answer is octet-stream, the mapping of command answers, the file command's output,
 * charset reading, signature checks and TagLib detection.
 */
using System.Text;
using QuaraNo.Common.Mimetypes;
using Application = QuaraNo.Common.Mimetypes.Application;

namespace Mimetypes.Tests;

public class DetectionTests : TestFiles
{
    private const string Csv = "name,age,city\nalice,30,paris\nbob,25,berlin\n";

    [Fact]
    public void FindMimetype_DetectsPngCsvAndMp3()
    {
        Assert.Same(Image.Png, Helper.FindMimetype(Png()));
        Assert.Same(Text.Csv, Helper.FindMimetype(WriteText("data.csv", Csv)));
        Assert.Same(Audio.Mpeg, Helper.FindMimetype(Mp3()));
        // Twenty-two bytes that start with the ZIP end-of-central-directory signature make an
        // empty archive, and the .docx name is expected to turn it into MSWord2007.
        byte[] emptyZip = new byte[22];
        "PK\x05\x06"u8.CopyTo(emptyZip);
        Assert.Same(Application.MSWord2007, Helper.FindMimetype(Write("report.docx", emptyZip)));
        Assert.Throws<FileNotFoundException>(() => Helper.FindMimetype(Missing()));
    }

    [Fact]
    public void FindMimetype_OctetStreamAnswerFallsBackToExtensionThenOctetStream()
    {
        // Sixteen bytes with no known signature, so only the extension can decide between MSExcel
        // and OctetStream.
        byte[] binary = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16 };

        Assert.Same(Application.MSExcel, Helper.FindMimetype(Write("sheet.xls", binary)));
        Assert.Same(Application.OctetStream, Helper.FindMimetype(Write("blob.unknown", binary)));
    }

    [Fact]
    public void Normalize_MapsCommandAnswers()
    {
        FileInfo sheet = Write("sheet.xls", new byte[16]);
        FileInfo csv = WriteText("data.csv", Csv);

        Assert.Same(Application.DBase, Helper.Normalize("dBase III DBT, version number 0", sheet));
        Assert.Same(Application.z7z, Helper.Normalize("7-zip archive data, version 0.4", sheet));
        // The .xls extension is expected to win over the msword answer.
        Assert.Same(Application.MSExcel, Helper.Normalize("application/msword", sheet));
        Assert.Same(Text.Csv, Helper.Normalize("text/plain", csv));
        // A null answer still gives Csv for the CSV file, and a missing file gives null rather
        // than throwing.
        Assert.Same(Text.Csv, Helper.Normalize(null, csv));
        Assert.Null(Helper.Normalize("text/plain", Missing()));
    }

    [Fact]
    public void GetMimeTypeString_CutsCharsetAndTakesAnyFileName()
    {
        Assert.Equal("text/plain", Helper.FileCommand.GetMimeTypeString(WriteText("notes.txt", "hello\n")));
        // The apostrophe and spaces in the name check that it reaches the command as one argument.
        Assert.Equal("image/png", Helper.FetchMimetypeWithFileCmd(Png("it's a picture.png")));
        Assert.Throws<FileNotFoundException>(() => Helper.FileCommand.GetMimeTypeString(Missing()));
    }

    [Fact]
    public void DetectEncoding_ReadsCharset()
    {
        Assert.Equal(Encoding.UTF8.CodePage, Helper.DetectEncoding(WriteText("utf8.txt", "café crème\n")).CodePage);
        Assert.Equal(28591, Helper.DetectEncoding(WriteText("latin1.txt", "café crème\n", Encoding.Latin1)).CodePage);
        // The euro sign has a byte in code page 1252 but not in Latin-1, which keeps this case
        // apart from the one above.
        Assert.Equal(1252, Helper.DetectEncoding(WriteText("cp1252.txt", "5 € café\n", CodePagesEncodingProvider.Instance.GetEncoding(1252))).CodePage);
    }

    [Fact]
    public void ValidateMimeTypeMagicBytes_MatchesSignatures()
    {
        byte[] jpeg = new byte[16];
        new byte[] { 0xFF, 0xD8, 0xFF, 0xE0 }.CopyTo(jpeg, 0);

        Assert.Same(Image.Jpg, Helper.ValidateMimeTypeMagicBytes(Write("photo.bin", jpeg)));
        Assert.Same(Image.Png, Helper.ValidateMimeTypeMagicBytes(Png()));
        // Sixteen zero bytes match no signature.
        Assert.Null(Helper.ValidateMimeTypeMagicBytes(Write("zeros.bin", new byte[16])));
    }

    [Fact]
    public void TagfileDetection_UsesTagLib()
    {
        Assert.Same(Image.Png, Helper.FetchFileTypeByTagfile(Png()));
        Assert.Null(Helper.FetchFileTypeByTagfile(WriteText("notes.txt", "hello\n")));
        // For the MP3 the TagLib-based string is expected, not a standard mime type.
        Assert.Equal("taglib/mp3", Helper.FetchMimetypeByTagfile(Mp3()));
    }
}
