/*
 * Describes one image entry listed in OlxUserData.images: an external identifier, a URL, a height
 * and a numeric id. Each value is held in a debugger-hidden field and passed through its property
 * unchanged.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class OlxUserImages
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _externalId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _height;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;

        public string external_id
        {
            get {
                return _externalId;
            }
            set {
                _externalId = value;
            }
        }

        public int height
        {
            get {
                return _height;
            }
            set {
                _height = value;
            }
        }

        /// <summary>
        /// This id is a long while OlxUserData.id is an int, so an image id cannot be assigned to a
        /// user id without an explicit conversion.
        /// </summary>
        public long id
        {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }

        public string url
        {
            get {
                return _url;
            }
            set {
                _url = value;
            }
        }
    }
}
