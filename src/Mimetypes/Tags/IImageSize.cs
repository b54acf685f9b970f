/*
 * Pixel width and height of an image, implemented by ImageTags.
 */
namespace QuaraNo.Common.Mimetypes.Tags
{
    public  interface IImageSize
    {
        int Width { get; }
        int Height { get; }
    }
}
