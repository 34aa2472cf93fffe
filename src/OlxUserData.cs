/*
 * Holds one user's profile as a mutable record of text fields, flags, a numeric id, an array of
 * OlxUserImages and a nested OlxShowroomAddress. Every property only stores or returns its private
 * field, so no value is validated, copied or derived. Whoever fills the object is responsible for
 * keeping the values consistent with one another.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class OlxUserData
    {
        /// <summary>
        /// Fields are hidden from debugger views by DebuggerBrowsable Never, so each value shows
        /// once through its property. Before any setter runs, the strings, the array, the address
        /// and locations are null, every flag is false and id is 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _about;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _anonymous;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasPhone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxUserImages[] _images;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isBanned;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isBusiness;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isPhoneVisible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _lang;

        /// <summary>
        /// Typed as object, so it accepts any value; readers must check its runtime type before
        /// using it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _locations;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _nameProvided;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxShowroomAddress _showroomAddress;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _verificationStatus;

        public string about
        {
            get {
                return _about;
            }
            set {
                _about = value;
            }
        }

        /// <summary>
        /// Each flag is stored independently. Nothing ties has_phone to phone or to
        /// is_phone_visible, so has_phone can be true while phone is null.
        /// </summary>
        public bool anonymous
        {
            get {
                return _anonymous;
            }
            set {
                _anonymous = value;
            }
        }

        public bool has_phone
        {
            get {
                return _hasPhone;
            }
            set {
                _hasPhone = value;
            }
        }

        public int id
        {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }

        /// <summary>
        /// The getter returns the stored array itself, so changing its elements through any
        /// reference changes them for every holder. Both null and empty arrays are accepted.
        /// </summary>
        public OlxUserImages[] images
        {
            get {
                return _images;
            }
            set {
                _images = value;
            }
        }

        public bool is_banned
        {
            get {
                return _isBanned;
            }
            set {
                _isBanned = value;
            }
        }

        public bool is_business
        {
            get {
                return _isBusiness;
            }
            set {
                _isBusiness = value;
            }
        }

        public bool is_phone_visible
        {
            get {
                return _isPhoneVisible;
            }
            set {
                _isPhoneVisible = value;
            }
        }

        public string lang
        {
            get {
                return _lang;
            }
            set {
                _lang = value;
            }
        }

        public object locations
        {
            get {
                return _locations;
            }
            set {
                _locations = value;
            }
        }

        public string name
        {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        /// <summary>
        /// name_provided is stored apart from name and does not change when name is set.
        /// </summary>
        public bool name_provided
        {
            get {
                return _nameProvided;
            }
            set {
                _nameProvided = value;
            }
        }

        public string phone
        {
            get {
                return _phone;
            }
            set {
                _phone = value;
            }
        }

        /// <summary>
        /// Returns the same OlxShowroomAddress instance that was set, or null. Nothing here creates
        /// one, so callers should check for null before reading its fields.
        /// </summary>
        public OlxShowroomAddress showroom_address
        {
            get {
                return _showroomAddress;
            }
            set {
                _showroomAddress = value;
            }
        }

        public string verification_status
        {
            get {
                return _verificationStatus;
            }
            set {
                _verificationStatus = value;
            }
        }
    }
}
