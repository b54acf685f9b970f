/*
 * Declares the RFC 822 message type; its "eml" extension is also claimed by Text.Rfc822Headers.
 */
namespace QuaraNo.Common.Mimetypes;

public class Message
{
    public static FileType rfc822 = new FileType()
    {
        Description = "rfc822",
        eMimeType = eMimeType.rfc822,
        Mimetype = "message/rfc822",
        Extensions =
        {
            "eml"
        },
        MultiPage = false,
    };
}
