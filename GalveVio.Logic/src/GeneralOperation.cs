/*
 * Static device and login flags that other code sets and reads, plus string extension helpers that
 * turn a URL into a local file name or add size query parameters, and a Unix-time converter.
 */
using System;

namespace GalveVio.Logic
{
	public static class GeneralOperation
	{
		#region MyRegion
		/// <summary>
		/// {0} receives the width and {1} the height when GetSpecificImageSize formats this suffix.
		/// </summary>
		private const string PathForSizeImages = "?t[]=maxsize:width={0}&heigth={1}";
		#endregion

		public static bool IsLoadingData { get; set; }

		#region Device information

		public static int DeviceWidth { get; set; }

		public static int VideoFrameHeightPortrait { get; set; }
		public static int VideoFrameHeightLandScape { get; set; }
		
		public static int DeviceHeight { get; set; }

		public static float Density { get; set; }

		public static bool IsAppleDevice { get; set; }
		public static bool IsAndroidDevice { get; set; }

		public static bool IsIpad { get; set; }
		public static bool IsIphone { get; set; }

		public static bool IsLoggedWithFacebook { get; set; }
		public static bool IsLoggedWithTwitter { get; set; }

		public static int ActionBarHeigh { get; set; }
		public static int StatusBarHeight { get; set; }

		#endregion

		public const int ChannelsPerLine = 3;
		public const int DummyAssetsNumber = 5;

		#region URL Calculations
		/// <summary>
		/// Returns the text after the last '/', so "a/b/clip.mp4" gives "clip.mp4"; with no '/'
		/// LastIndexOf yields -1, the start becomes 0 and the whole string comes back; a null url
		/// throws here, as there is no null check.
		/// </summary>
		public static string GetLocalVideoName (this string url)
		{
			var separatorsProcessed = url.LastIndexOf ("/", StringComparison.Ordinal) + 1;
			return url.Substring (separatorsProcessed, url.Length - separatorsProcessed);
		}

		/// <summary>
		/// Same cut as GetLocalVideoName plus ".png", so "a/b/img" gives "img.png"; null returns an
		/// empty string instead of throwing.
		/// </summary>
		public static string GetLocalImageName (this string url)
		{
			if (url != null) {
				var separatorsProcessed = url.LastIndexOf ("/", StringComparison.Ordinal) + 1;
				var formatted = string.Format ("{0}.png", url.Substring (separatorsProcessed, url.Length - separatorsProcessed));

				return formatted;
			}

			return string.Empty;
		}

		/// <summary>
		/// Width 100 and height 50 turn "img.jpg" into
		/// "img.jpg?t[]=maxsize:width=100&amp;heigth=50"; the floats are formatted with the current
		/// culture.
		/// </summary>
		public static string GetSpecificImageSize (this string url, float width, float heigth)
		{
			var process = string.Format (PathForSizeImages, width, heigth);
			return string.Format ("{0}{1}", url, process);
		}

		public static DateTime UnixTimeStampToDateTime (double unixTimeStamp)
		{
			// Unix timestamp is seconds past epoch
			var dtDateTime = new DateTime (1970, 1, 1, 0, 0, 0, 0);
			// The result has DateTimeKind.Unspecified even though it counts from the UTC epoch;
			// 86400 moves it forward exactly one day.
			dtDateTime = dtDateTime.AddSeconds (unixTimeStamp);
			return dtDateTime;
		}
		#endregion
	}
}
