using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Obsalin
{
	public class AppSettings
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string ap;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string aq;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string ar;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string at;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool au;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int av;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int aw;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int ax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int ay;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int az;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int ba;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string bb;

		public string PhoneFormat
		{
			[CompilerGenerated]
			get
			{
				return ap;
			}
			[CompilerGenerated]
			set
			{
				ap = value;
			}
		}

		public string FilterPhoneInitial
		{
			[CompilerGenerated]
			get
			{
				return aq;
			}
			[CompilerGenerated]
			set
			{
				aq = value;
			}
		}

		public string Username
		{
			[CompilerGenerated]
			get
			{
				return ar;
			}
			[CompilerGenerated]
			set
			{
				ar = value;
			}
		}

		public string Password
		{
			[CompilerGenerated]
			get
			{
				return at;
			}
			[CompilerGenerated]
			set
			{
				at = value;
			}
		}

		public bool IsSaveOnlyHasPhone
		{
			[CompilerGenerated]
			get
			{
				return au;
			}
			[CompilerGenerated]
			set
			{
				au = value;
			}
		}

		public int IntervalListMin
		{
			[CompilerGenerated]
			get
			{
				return av;
			}
			[CompilerGenerated]
			set
			{
				av = value;
			}
		}

		public int IntervalListMax
		{
			[CompilerGenerated]
			get
			{
				return aw;
			}
			[CompilerGenerated]
			set
			{
				aw = value;
			}
		}

		public int IntervalNextPageMin
		{
			[CompilerGenerated]
			get
			{
				return ax;
			}
			[CompilerGenerated]
			set
			{
				ax = value;
			}
		}

		public int IntervalNextPageMax
		{
			[CompilerGenerated]
			get
			{
				return ay;
			}
			[CompilerGenerated]
			set
			{
				ay = value;
			}
		}

		public int IntervalDetailMin
		{
			[CompilerGenerated]
			get
			{
				return az;
			}
			[CompilerGenerated]
			set
			{
				az = value;
			}
		}

		public int IntervalDetailMax
		{
			[CompilerGenerated]
			get
			{
				return ba;
			}
			[CompilerGenerated]
			set
			{
				ba = value;
			}
		}

		public string FilterUrls
		{
			[CompilerGenerated]
			get
			{
				return bb;
			}
			[CompilerGenerated]
			set
			{
				bb = value;
			}
		}

		public AppSettings()
		{
			Username = "";
			Password = "";
			PhoneFormat = "s1162s31b6490642a33157cf72db262e";
			FilterPhoneInitial = "s1162s31b6490642a33157cf72db262e";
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
