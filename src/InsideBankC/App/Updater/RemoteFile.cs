/*
 * Carries the description of one file as plain get/set properties: a source Uri, name, local and
 * download paths, plain and compressed sizes, last write time, a code-sign flag and a hash.
 */
using System;

namespace InsideBankC.App.Updater
{
    public class RemoteFile
    {
        string _uri;
        string _filename;
        string _localpath;
        string _localdownloadpath;
        /// <summary>
        /// No setter checks or relates values. Both lengths start at 0, LastWriteTime at
        /// DateTime.MinValue and the strings at null until a caller assigns them.
        /// </summary>
        long _length;
        long _clength;
        DateTime _lastwritetime;
        bool _codesign;
        string _hash;

        public string Uri
        {
            get { return this._uri; }
            set { this._uri = value; }
        }

        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public string LocalPath
        {
            get { return _localpath; }
            set { _localpath = value; }
        }

        public string LocalDownloadPath
        {
            get { return _localdownloadpath; }
            set { _localdownloadpath = value; }
        }

        public long Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public long CompressedLength
        {
            get { return _clength; }
            set { _clength = value; }
        }        

        public DateTime LastWriteTime
        {
            get { return _lastwritetime; }
            set { _lastwritetime = value; }
        }

        public bool CodeSign
        {
            get { return _codesign; }
            set { _codesign = value; }
        }

        public string Hash
        {
            get { return _hash; }
            set { _hash = value; }
        }
    }
}
