// The app's resource ids, as the Android build generates them into Resource.designer.cs (only the ids the head uses).
namespace BrideLor.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			/// <summary>
			/// These const ids are copied into calling code at compile time, so that code must be
			/// rebuilt when an id changes.
			/// </summary>
			public const int entry = 0x7f020001;
			public const int fcm_push_icon = 0x7f020002;
			public const int fcm_push_icon_pre = 0x7f020003;
			public const int search_form = 0x7f020004;
			public const int SpinnerBackground2 = 0x7f020005;
		}

		public partial class Id
		{
			/// <summary>
			/// Each nested class is its own scope, so the same name could appear under more than
			/// one resource type without clashing.
			/// </summary>
			public const int BtnCancel = 0x7f030001;
			public const int sign_in_button = 0x7f030002;
		}

		public partial class Layout
		{
			public const int fingerprint_enrolled = 0x7f040001;
			public const int fingerprint_fail = 0x7f040002;
			public const int lockscreen = 0x7f040003;
			public const int tabs = 0x7f040004;
			public const int toolbar = 0x7f040005;
		}

		public partial class String
		{
			public const int sign_in = 0x7f050001;
		}

		public partial class Style
		{
			public const int MainTheme = 0x7f060001;
		}
	}
}
