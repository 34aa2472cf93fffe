/*
 * Holds a mutable set of configuration values: two credential strings, three filter or format
 * strings, one flag, and three min/max integer pairs for list, next-page and detail intervals.
 * Each public property only reads or writes its own backing field, with no checks or conversion.
 * The constructor sets every property to a starting value, so a new instance never holds null
 * strings.
 */
using System.Diagnostics;

namespace Obsalin
{
	public class AppSettings
	{
		/// <summary>
		/// Each backing field carries this attribute so the debugger's variable view hides the
		/// field and shows only the matching property, so each value appears once.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string phoneFormat;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string filterPhoneInitial;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string username;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string password;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isSaveOnlyHasPhone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intervalListMin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intervalListMax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intervalNextPageMin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intervalNextPageMax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intervalDetailMin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intervalDetailMax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string filterUrls;

		public string PhoneFormat
		{
			get
			{
				return phoneFormat;
			}
			set
			{
				phoneFormat = value;
			}
		}

		public string FilterPhoneInitial
		{
			get
			{
				return filterPhoneInitial;
			}
			set
			{
				filterPhoneInitial = value;
			}
		}

		public string Username
		{
			get
			{
				return username;
			}
			set
			{
				username = value;
			}
		}

		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}

		public bool IsSaveOnlyHasPhone
		{
			get
			{
				return isSaveOnlyHasPhone;
			}
			set
			{
				isSaveOnlyHasPhone = value;
			}
		}

		/// <summary>
		/// The setters do not compare a Min with its Max, so keeping IntervalListMin at or below
		/// IntervalListMax, and likewise for the other two pairs, is up to whoever assigns them.
		/// </summary>
		public int IntervalListMin
		{
			get
			{
				return intervalListMin;
			}
			set
			{
				intervalListMin = value;
			}
		}

		public int IntervalListMax
		{
			get
			{
				return intervalListMax;
			}
			set
			{
				intervalListMax = value;
			}
		}

		public int IntervalNextPageMin
		{
			get
			{
				return intervalNextPageMin;
			}
			set
			{
				intervalNextPageMin = value;
			}
		}

		public int IntervalNextPageMax
		{
			get
			{
				return intervalNextPageMax;
			}
			set
			{
				intervalNextPageMax = value;
			}
		}

		public int IntervalDetailMin
		{
			get
			{
				return intervalDetailMin;
			}
			set
			{
				intervalDetailMin = value;
			}
		}

		public int IntervalDetailMax
		{
			get
			{
				return intervalDetailMax;
			}
			set
			{
				intervalDetailMax = value;
			}
		}

		public string FilterUrls
		{
			get
			{
				return filterUrls;
			}
			set
			{
				filterUrls = value;
			}
		}

		/// <summary>
		/// The constructor assigns through the property setters; the credentials start as empty
		/// strings rather than null, and each interval pair starts at 1 and 5.
		/// </summary>
		public AppSettings()
		{
			Username = "";
			Password = "";
			// The same literal is the default for PhoneFormat, FilterPhoneInitial and FilterUrls;
			// each is set separately, so editing one of these lines leaves the other two
			// unchanged.
			PhoneFormat = "s1162s31b6490642a33157cf72db262e";
			FilterPhoneInitial = "s1162s31b6490642a33157cf72db262e";
			// False is already the default for a bool field, so this line only makes the starting
			// state explicit.
			IsSaveOnlyHasPhone = false;
			IntervalListMin = 1;
			IntervalListMax = 5;
			IntervalNextPageMin = 1;
			IntervalNextPageMax = 5;
			IntervalDetailMin = 1;
			IntervalDetailMax = 5;
			FilterUrls = "s1162s31b6490642a33157cf72db262e";
		}
	}
}
