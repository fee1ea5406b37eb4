/*
 * Converts between integer Unix seconds and DateTime or DateTimeOffset values, counting from the
 * Unix epoch.
 */
using System;


namespace Epoch {

	public class Epoch {
		private static readonly DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0);
		private static readonly DateTimeOffset epochDateTimeOffset = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);

		public static DateTime FromUnix(int secondsSinceEpoch) {
			return epochStart.AddSeconds(secondsSinceEpoch);
		}

		public static DateTimeOffset FromUnix(int secondsSinceEpoch, int timeZoneOffsetInMinutes) {
			var unixDateTimeOffsetInUtc = epochDateTimeOffset.AddSeconds(secondsSinceEpoch);
			var timeZoneOffset = TimeSpan.FromMinutes(timeZoneOffsetInMinutes);
			// Shifts the UTC wall time by the offset and tags the result with that offset, so the
			// instant stays the same: 90 seconds with 120 minutes gives 02:01:30 at +02:00.
			return new DateTimeOffset(unixDateTimeOffsetInUtc.DateTime.Add(timeZoneOffset), timeZoneOffset);
		}

		// Difference to Unix Time
		public static int ToUnix(DateTime dateTime) {
			return (int)((dateTime - epochStart).TotalSeconds);
		}

		// Difference to Unix Time
		public static int Now {
			get {
				return (int)((DateTime.UtcNow- epochStart).TotalSeconds);
			}
		}

	}

}
