/*
 * Wraps a TagLib MPEG audio file to expose duration, track, album, artist and title. GetProperties
 * matches the FileTagsHandler signature and builds the wrapper from the file path. It does not
 * implement IImageSize.
 */
using System;
using System.IO;

using QuaraNo.Common.Mimetypes;

using TagLib;
using TagLib.Mpeg;

namespace QuaraNo.Common.Mimetypes.Tags
{
    public class MPEGTags
    {
        private TagLib.Mpeg.AudioFile _tags;
        public MPEGTags(TagLib.Mpeg.AudioFile file)
        {
            if (file is null)
            {
                throw new Exception("Missing file tag object");
            }

            _tags = file;
        }

        /// <summary>
        /// Whole duration in seconds; 3 min 30.5 s gives 210.5.
        /// </summary>
        public double Duration { get { return _tags.Properties.Duration.TotalSeconds; } }

        public uint Track { get { return _tags.Tag.Track; } }

        public string Album { get { return _tags.Tag.Album; } }

        /// <summary>
        /// Falls back from first album artist to first performer to first composer, giving null
        /// when none is set.
        /// </summary>
        public string Artist { get { return _tags.Tag.FirstAlbumArtist ?? _tags.Tag.FirstPerformer ?? _tags.Tag.FirstComposer; } }

        public string Title { get { return _tags.Tag.Title; } }

        internal static object GetProperties(FileInfo fi, FileType ft)
        {
            return new MPEGTags(TagLib.File.Create(fi.FullName, ft, TagLib.ReadStyle.Average) as TagLib.Mpeg.AudioFile);
        }
    }
}
