/*
 * Describes one known file type and answers the questions the detection code asks of it: whether a
 * MIME string or an extension belongs to it, and which tags its handler reads from a file.
 */
using System;
using System.Collections.Generic;

namespace QuaraNo.Common.Mimetypes;

public class FileType
{
    private bool _multipage;
    private FileTypeDataTable _datatable;
    /// <summary>
    /// Both lists start empty so that the static entries' collection initializers, such as
    /// Extensions = { "pdf" }, can add to them. Replacing a list with null makes the match methods
    /// throw.
    /// </summary>
    private List<string> _ext = new List<string>();
    private List<string> _alias = new List<string>();

    public FileType()
    {
        this.eMimeType = eMimeType.OctetStream;
        this.Mimetype = "application/octet-stream";
    }

    public eMimeType eMimeType { get; set; }

    public string Description { get; set; }

    public string Mimetype { get; set; }

    public FileInfo DefaultThumbnail { get; set; }

    public List<string> Extensions
    {
        get { return this._ext; }
        set { this._ext = value; }
    }

    public List<string> Aliases
    {
        get { return this._alias; }
        set { this._alias = value; }
    }

    public bool Tables => this._datatable != null;

    public FileTypeDataTable DataTable
    {
        get { return _datatable; }
        set { _datatable = value; }
    }

    public bool MultiPage
    {
        get { return _multipage; }
        set { _multipage = value; }
    }


    /// <summary>
    /// Yields Mimetype, so an entry can be passed where a string is expected. A null FileType
    /// throws NullReferenceException.
    /// </summary>
    public static implicit operator string(FileType mi)
    {
        return mi.ToString();
    }

    public override string ToString()
    {
        return this.Mimetype;
    }

    public bool MatchMimetype(string mtStr)
    {
        if (string.Equals(this.Mimetype, mtStr, StringComparison.OrdinalIgnoreCase)) return true;
        foreach (var al in Aliases)
        {
            if (string.Equals(al, mtStr, StringComparison.OrdinalIgnoreCase)) return true;
        }

        return false;
    }

    /// <summary>
    /// Compares case-insensitively and without a leading dot: "PDF" matches "pdf", but ".pdf" does
    /// not.
    /// </summary>
    public bool MatchesExtension(string ext)
    {
        foreach (string e in this.Extensions)
        {
            if (string.Compare(ext, e, true) == 0)
                return true;
        }

        return false;
    }

    public bool HasTagHandler => _tagHandler != null;

    private FileTagsHandler _tagHandler;

    public FileTagsHandler TagHandler
    {
        get
        {
            return _tagHandler;
        }
        set { _tagHandler = value; }
    }

    /// <summary>
    /// Passes the file and this entry to the handler; without a handler the result is null.
    /// </summary>
    public object Tags(FileInfo fi)
    {
        if (HasTagHandler)
        {
            return _tagHandler(fi, this);
        }

        return null;
    }
}

public class FileTypeDataTable
{
    public FileTypeDataTable()
    {
        Multiple = false;
        HasSchema = false;
    }

    public bool Multiple { get; set; }

    public bool HasSchema { get; set; }
}
