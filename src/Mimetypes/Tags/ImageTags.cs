/*
 * Wraps a TagLib image file and exposes its dimensions, quality, GPS position, date and
 * descriptive tags as read-only properties. GetProperties matches the FileTagsHandler signature,
 * opens the file by its full path and wraps the result. Each property reads from the wrapped
 * object when called.
 */
using System;
using System.IO;

using QuaraNo.Common.Mimetypes;

using TagLib;
using TagLib.Gif;
using TagLib.Png;
using TagLib.Jpeg;
using TagLib.Image;
using TagLib.Tiff;
using System.Web;
using QuaraNo.Common.Configuration;

namespace QuaraNo.Common.Mimetypes.Tags
{
    public class ImageTags : IImageSize
    {
        private TagLib.Image.File _tags;
        public ImageTags(TagLib.Image.File file)
        {
            // GetProperties uses an as cast, so a file TagLib does not open as an image arrives
            // here as null and fails at construction.
            if (file is null)
            {
                throw new Exception("Missing file tag object");
            }

            _tags = file;
        }

        public (double? latitude, double? longitude)? Coordinate
        {
            get
            {
                // Both parts must be present, or the whole pair is null; latitude 48.1 with no
                // longitude yields null rather than half a position.
                return (_tags.ImageTag.Latitude.HasValue && _tags.ImageTag.Longitude.HasValue) ?
                    (_tags.ImageTag.Latitude, _tags.ImageTag.Longitude) : default((double? latitude, double? longitude)?);
            }
        }
        public int Width { get { return _tags.Properties.PhotoWidth; } }

        public int Height { get { return _tags.Properties.PhotoHeight; } }

        public int Quality { get { return _tags.Properties.PhotoQuality; } }

        public string Description { get { return _tags.Properties.Description; } }

        public System.DateTime? Created { get { return _tags.ImageTag.DateTime; } }

        public uint? Rating { get { return _tags.ImageTag.Rating; } }

        public string Comment { get { return _tags.ImageTag.Comment; } }

        public string Software { get { return _tags.ImageTag.Software; } }

        public string[] Keywords { get { return _tags.ImageTag.Keywords; } }

        internal static object GetProperties(FileInfo fi, FileType ft)
        {
            // Exceptions from TagLib.File.Create are not caught and reach the handler's caller.
            return new ImageTags((TagLib.File.Create(fi.FullName, ft, TagLib.ReadStyle.Average) as TagLib.Image.File));
        }
    }
}
