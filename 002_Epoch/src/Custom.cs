/*
 * Static helpers for a Unity game: clock and score formatting, relative-time text, Turkish-letter
 * cleanup, hashing and Base64, whole-file text I/O, Transform hierarchy utilities and random
 * strings. The score formatters hand their work to ToCurrency, Time2String, ToRank and
 * ToDistanceFormat2, so changing one of those changes every score display. TimeAgo and
 * ToReadableTime build their words through GetLocalizeStr, which only fills numbered placeholders
 * and otherwise returns the key unchanged. GetRandomStr joins GetTimestamp with Shuffle, and
 * RandomUser builds on it. The only state is three static strings used as formatting pieces, and
 * no method depends on another being called first.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System.Linq;
using Prime31;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;

public class Custom
{
	/// <summary>
	/// Category prefixed to DebugLog output; None leaves the prefix off.
	/// </summary>
	public enum DebugType
	{
		GameServices,
		ServerSync,
		Player,
		DeleteFriend,
		AddFriend,
		GetChallenges,
		DoChallenge,
		ServerLogin,
		DeleteChallenge,
		GetIAPProducts,
		IAP,
		None,
		FB,
		DownloadChallenge,
		SendCallengedResult,
		ADMOB,
		UNITYADS,
		ADS,
		CHARTBOOST,
		FirebaseInvite,
		Nearby
	}

	/// <summary>
	/// Rebuilds whole seconds from the hour, minute and second parts of the span, so fractions are
	/// truncated: 75.9 gives 75.
	/// </summary>
	public static int Float2Time(float time)
	{
		TimeSpan sp = TimeSpan.FromSeconds(time);
		int sec = ((sp.Hours * 60 * 60) + (sp.Minutes * 60) + sp.Seconds);
		return sec;
	}

	/// <summary>
	/// Under one hour the format is minutes'seconds.milliseconds, e.g. 75.5 gives "01'15.500"; from
	/// one hour up it switches to hours'minutes:seconds with no milliseconds, e.g. 3725 gives
	/// "01'02:05".
	/// </summary>
	public static string Time2String(float time)
	{
		TimeSpan sp = TimeSpan.FromSeconds(time);
		string strTime = String.Empty;

		if (sp.Hours > 0)
			strTime = string.Format("{0:D2}'{1:D2}:{2:D2}", sp.Hours, sp.Minutes, sp.Seconds);
		else
			strTime = string.Format("{0:D2}'{1:D2}.{2:D3}", sp.Minutes, sp.Seconds, sp.Milliseconds);

		return strTime;
	}

	/// <summary>
	/// Same layout as the float overload, but the input is milliseconds: 75500 gives "01'15.500".
	/// ToScoreFormat uses this for time-trial scores.
	/// </summary>
	public static string Time2String(long longTime)
	{
		float time = longTime / 1000f;
		TimeSpan sp = TimeSpan.FromSeconds(time);
		string strTime = String.Empty;

		if (sp.Hours > 0)
			strTime = string.Format("{0:D2}'{1:D2}:{2:D2}", sp.Hours, sp.Minutes, sp.Seconds);
		else
			strTime = string.Format("{0:D2}'{1:D2}.{2:D3}", sp.Minutes, sp.Seconds, sp.Milliseconds);

		return strTime;
	}

	/// <summary>
	/// Takes milliseconds as a boxed number and converts them through Custom.ToUInt32 before
	/// formatting like the other overloads.
	/// </summary>
	public static string Time2String(object objTime)
	{
		long longTime = Custom.ToUInt32(objTime);
		float time = longTime / 1000f;
		TimeSpan sp = TimeSpan.FromSeconds(time);
		string strTime = String.Empty;

		if (sp.Hours > 0)
			strTime = string.Format("{0:D2}'{1:D2}:{2:D2}", sp.Hours, sp.Minutes, sp.Seconds);
		else
			strTime = string.Format("{0:D2}'{1:D2}.{2:D3}", sp.Minutes, sp.Seconds, sp.Milliseconds);

		return strTime;
	}

	/// <summary>
	/// Accepts "h:m:s" or "m:s" and returns total seconds: "1:02:03" gives 3723 and "2:05" gives
	/// 125. Any other number of parts returns 0, and non-numeric parts make Convert.ToInt32 throw.
	/// </summary>
	public static int String2Time(string text)
	{
		int time;
		string[] listTime = text.Split(':');
		if (listTime.Length == 3)
		{
			int hours = Convert.ToInt32(listTime[0]) * 60 * 60;
			int minutes = Convert.ToInt32(listTime[1]) * 60;
			int seconds = Convert.ToInt32(listTime[2]);
			time = hours + minutes + seconds;
		}
		else if (listTime.Length == 2)
		{
			int minutes = Convert.ToInt32(listTime[0]) * 60;
			int seconds = Convert.ToInt32(listTime[1]);
			time = minutes + seconds;
		}
		else
		{
			//error, return zero
			return 0;
		}
		return time;
	}

	/// <summary>
	/// Depth-first, pre-order search that returns the first Transform whose name matches, starting
	/// with current itself, or null when none match. When caseSens is false, both names are
	/// lowercased before the compare.
	/// </summary>
	public static Transform SearchHierarchyForBone(Transform current, string sname, bool caseSens = true)
	{
		string cname = current.name;
		if (!caseSens)
		{
			sname = sname.ToLower();
			cname = cname.ToLower();
		}
		if (cname == sname)
		{
			return current;
		}
		for (int childIndex = 0; childIndex < current.childCount; childIndex++)
		{
			Transform found = SearchHierarchyForBone(current.GetChild(childIndex), sname, caseSens);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Encodes with ASCII, so any non-ASCII character is hashed as '?'. This can differ from
	/// GetMd5Hash, which uses UTF-8, for the same input.
	/// </summary>
	public static string Md5(string input)
	{
		// Create a new instance of the MD5 object.
		MD5 md5Hasher = MD5.Create();

		// Convert the input string to a byte array and compute the hash.
		byte[] data = Encoding.ASCII.GetBytes(input);

		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		byte[] hash = md5Hasher.ComputeHash(data);
		StringBuilder sBuilder = new StringBuilder();

		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < hash.Length; i++)
		{
			sBuilder.Append(hash[i].ToString("x2"));
		}

		// Return the hexadecimal string.
		return sBuilder.ToString();
	}

	/// <summary>
	/// UTC timestamp, seconds
	/// </summary>
	/// <returns></returns>
	public static long UtcTimestampNow()
	{
		// Whole seconds since 1970-01-01 UTC, with the fraction truncated by the cast.
		return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}

	/// <summary>
	/// UTC timestamp, seconds 
	/// </summary>
	/// <param name="timestamp">Seconds</param>
	/// <returns></returns>
	public static DateTime UtcTimestampToDate(long timestamp)
	{
		// Inverse of UtcTimestampNow: adds the seconds to the 1970 epoch.
		System.DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		dt = dt.AddSeconds(timestamp);
		return dt;
	}

	/// <summary>
	/// Is enough time passed
	/// </summary>
	/// <param name="checkTime">UTC timestamp seconds</param>
	/// <param name="passSeconds">Sec</param>
	/// <returns></returns>
	public static bool IsPassTime(long checkTime, int passSeconds)
	{
		// Example: a checkTime 30 seconds in the past with passSeconds 30 returns true, because
		// the compare is inclusive.
		return (UtcTimestampNow() - checkTime) >= passSeconds;
	}

	/// <summary>
	/// Any value other than 0, 1 or 2, negatives included, maps to "GyroManual".
	/// </summary>
	public static string CtrlToSprite(int c)
	{
		if (c == 0)
			return "SemiAutoControl";

		else if (c == 1)
			return "ManualControl";

		else if (c == 2)
			return "Gyro";

		return "GyroManual";
	}

	public static string ReplaceTR(string str)
	{
		// Uppercases first, so only the capital forms of the Turkish letters need mapping; the
		// result is uppercased again after the replacements.
		str = str.ToUpper();
		str = str.Replace("Ş", "S");
		str = str.Replace("Ğ", "G");
		str = str.Replace("Ö", "O");
		str = str.Replace("Ü", "U");
		str = str.Replace("Ç", "C");
		str = str.Replace("İ", "i");
		return str.ToUpper();
	}

	/// <summary>
	/// Returns null when the file is missing. Lines are joined with no separator, so "a\nb" reads
	/// back as "ab", and the newline that WriteFile appends is dropped.
	/// </summary>
	public static string ReadFile(string path)
	{
		// Read the file as one string.
		string filePath = path;
		if (!File.Exists(filePath))
			return null;

		StreamReader str = File.OpenText(filePath);
		string tempText;
		string retText = string.Empty;
		while ((tempText = str.ReadLine()) != null)
		{
			retText += tempText;
		}

		str.Close();

		return retText;
	}

	public static void WriteFile(string filename, string content)
	{
		// Deletes any existing file first so the content fully replaces it; WriteLine adds a
		// trailing newline.
		if (File.Exists(filename))
			File.Delete(filename);

		StreamWriter sw = File.CreateText(filename);
		sw.WriteLine(content);
		sw.Close();
	}

	public static string ToJson(List<object> pos, List<object> rot, List<object> wheelRot,
		List<object> alphas)
	{
		// Packs the four lists under the keys pos, rot, wheel and particle and encodes them with
		// Json.encode.
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("pos", pos);
		dict.Add("rot", rot);
		dict.Add("wheel", wheelRot);
		dict.Add("particle", alphas);

		string jsonStr = Json.encode(dict);
		return jsonStr;
	}

	public static bool HasInvalidChar(string txt)
	{
		// Null or empty text counts as invalid. Otherwise it returns true as soon as the regex
		// finds one character outside its allowed class, ignoring case.
		if (string.IsNullOrEmpty(txt))
			return true;

		Match m = Regex.Match(txt,
							  "([^A-Z-0-9-.])",
							RegexOptions.IgnoreCase);

		try
		{
			if (m.Success)
				return true;

			return false;
		}
		catch
		{
			return true;
		}
	}

	public static string Vector3ToString(Vector3 vec)
	{
		// Three decimals per component; ParseVector3 reads this parenthesised, comma-separated
		// form back.
		return vec.ToString("F3");
	}

	public static float ParseFloat(object obj)
	{
		// Text that float.Parse rejects, or a null string, falls into the catch and yields 0.
		string str = (string)obj;
		float f = 0;

		try
		{
			f = float.Parse(str, CultureInfo.InvariantCulture);
		}
		catch
		{

		}

		return f;
	}

	public static Vector3 ParseVector3(object obj)
	{
		string str = (string)obj;
		// Drops the first and last characters, which are the parentheses, then splits on commas.
		// Invariant parsing expects '.' decimals, and the leading spaces after the commas are
		// allowed by float.Parse.
		string[] splits = str.Substring(1, str.Length - 2).Split(',');

		float x = float.Parse(splits[0], CultureInfo.InvariantCulture);
		float y = float.Parse(splits[1], CultureInfo.InvariantCulture);
		float z = float.Parse(splits[2], CultureInfo.InvariantCulture);

		Vector3 v = new Vector3(x, y, z);
		return v;
	}

	public static string Ucfirst(string s)
	{
		// Only the first character is changed; null or empty input returns an empty string.
		if (string.IsNullOrEmpty(s))
			return string.Empty;

		char[] a = s.ToCharArray();
		a[0] = char.ToUpper(a[0]);
		return new string(a);
	}

	public static byte[] ToBytes(string data)
	{
		return Encoding.UTF8.GetBytes(data);
	}

	public static string GetFirstName(string name)
	{
		// Takes the text before the first space, then uppercases it and maps its Turkish letters
		// through ReplaceTR.
		string[] names = name.ToString().Split(' ');
		return ReplaceTR(names[0].ToUpper());
	}

	public static string ChooseName(string a, string b)
	{
		// Prefers the first word of a. When that word contains a character HasInvalidChar rejects,
		// it returns b after ReplaceTR, without checking b.
		var firstName = GetFirstName(a);
		var facebookname = ReplaceTR(b);
		if (HasInvalidChar(firstName))
		{
			return facebookname;
		}
		return firstName;
	}

	public static Dictionary<string, object> SingleMsg(string prefix)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("pre", prefix);

		return data;
	}

	public static string ClearStr(string str)
	{
		return str.Trim().ToLower();
	}

	public static string ClearTr(string str)
	{
		str = str.Trim();
		str = str.Replace("İ", "I");
		str = str.Replace("ı", "i");
		str = str.Replace("Ş", "S");
		str = str.Replace("ş", "s");
		str = str.Replace("ğ", "g");
		str = str.Replace("Ü", "U");
		str = str.Replace("ü", "u");
		str = str.Replace("Ö", "O");
		str = str.Replace("ö", "o");
		str = str.Replace("Ç", "C");
		str = str.Replace("ç", "c");
		return str;
	}

	public static void DebugLog(string str, Custom.DebugType _debugType = Custom.DebugType.None)
	{
		string text = "##### ";

		// Logging stays on when GameManager.Instance is null; otherwise the manager's _debug flag
		// decides. Output looks like "##### ServerSync => text #####".
		bool debug = true;
		if (GameManager.Instance != null)
			debug = GameManager.Instance._debug;

		if (debug)
		{
			if (_debugType != Custom.DebugType.None)
				text += _debugType.ToString() + " => ";

			text += str;
			text += " #####";

			Debug.Log(text);
		}
	}

	public static string UrlDecode(string url)
	{
		string result;
		// Unescapes repeatedly until the text stops changing, so double-encoded input is fully
		// decoded: "%2541" becomes "%41" and then "A".
		while ((result = Uri.UnescapeDataString(url)) != url)
			url = result;

		return result;
	}

	public static string GetMd5Hash(string input)
	{
		// Lowercase hex digest, two characters per byte, 32 in all.
		MD5 md5Hash = MD5.Create();
		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();

		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}

		// Return the hexadecimal string.
		return sBuilder.ToString();
	}

	public static bool VerifyMd5Hash(string input, string hash)
	{
		// Hash the input.
		string hashOfInput = GetMd5Hash(input);

		// Create a StringComparer an comare the hashes.
		StringComparer comparer = StringComparer.OrdinalIgnoreCase;

		if (comparer.Compare(hashOfInput, hash) == 0)
		{
		   return true;
		}
		else
		{
		   return false;
		}
	}

	/// <summary>
	/// Compares the arrays as multisets: each element of b removes one matching entry from a copy
	/// of a. For example {"a","a","b"} against {"a","b","b"} fails on the second "b".
	/// </summary>
	public static bool ArrayEqual(string[] a, string[] b) {
		if (a.Length != b.Length) return false;
		List<string> alist = a.ToList<string>();
		foreach(var s in b) {
			if(!alist.Remove(s)) {
				return false;
			}
		}
		return true;
	}

    public static bool DictionaryEqual(Dictionary<string, int> a, Dictionary<string, int> b)
    {
        // With equal counts and unique keys, every key of a being present in b with the same value
        // is enough for full equality.
        if (a.Count != b.Count) return false;
        foreach (var k in a)
        {
            if (!b.ContainsKey(k.Key)) return false;
            if (b[k.Key] != k.Value) return false;
        }
        return true;
    }

	private static string sifir = "0";
	public static string m = " M";
	/// <summary>
	/// Empty, so ToHit adds nothing after the number.
	/// </summary>
	private static string hit = string.Empty;

	/// <summary>
	/// "N00" is N with zero decimals, giving invariant group separators: 1234567 gives "1,234,567".
	/// Zero and negatives return "0".
	/// </summary>
	public static string ToCurrency(int val)
	{
		if (val <= 0)
			return sifir;

        return string.Format(CultureInfo.InvariantCulture, "{0:N00}", val).Trim();
	}

	/// <summary>
	/// ToScoreFormat's long scores arrive here boxed, since a long cannot bind to the int overload.
	/// </summary>
	public static string ToCurrency(object val)
	{
		if (Convert.ToUInt32(val) <= 0)
			return sifir;

		return string.Format(CultureInfo.InvariantCulture, "{0:N00}", val).Trim();
	}

	/// <summary>
	/// When both flags are set, uppercase wins.
	/// </summary>
	public static string ToString(object val, bool toUpperCase = false, bool toLowerCase = false)
	{
		string s = Convert.ToString(val);

		if (toUpperCase)
			return s.ToUpper();

		else if (toLowerCase)
			return s.ToLower();

		return s;
	}

	public static long ToUInt32(object o)
	{
		return Convert.ToUInt32(o);
	}

	public static int ToInt32(object o)
	{
		return Convert.ToInt32(o);
	}

	public static string ToDistanceFormat(object o)
	{
		// Pads to six digits: 42 gives "000042".
		return string.Format(CultureInfo.InvariantCulture, "{0:D6}", Custom.ToInt32(o));
	}

	public static string ToDistanceFormat2(object o)
   {
       // Grouped number followed by "m": 1234 gives "1,234m".
       return string.Format(CultureInfo.InvariantCulture, "{0:N00}m", Custom.ToInt32(o));
   }

	public static string ToHit(object hits)
	{
		if (Convert.ToUInt32(hits) <= 0)
			return sifir + hit;

		return ToCurrency(hits) + hit;
	}

	/// <summary>
	/// Seconds to milliseconds, truncated: 1.2345 gives 1234.
	/// </summary>
	public static long Time2Long(float time)
	{
		long timeL = (long)(time * 1000);
		return timeL;
	}

	public static long ScoreToLong(float score)
	{
		// Same times-1000 truncation as Time2Long.
		long scoreL = (long)(score * 1000);

		return scoreL;
	}

	public static string TimeAgo(long _utcTime)
	{
		DateTime sDate = Custom.UtcTimestampToDate(_utcTime);
		TimeSpan ts = DateTime.UtcNow - sDate;

		// Years round half up at 183 leftover days, so 600 days is 365 + 235 and shows 2 years.
		// Months do the same at 15 of 30 days, so 45 days shows 2 months. A future timestamp gives
		// a negative span that fails every test and ends at "Just Now", as do spans of 5 seconds
		// or less.
		if (ts.Days > 365)
		{
			int years = ts.Days / 365;
			if (ts.Days % 365 >= 183)
				years++;

			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", years, (years != 1) ? Custom.GetLocalizeStr("years") : Custom.GetLocalizeStr("year") , Custom.GetLocalizeStr("ago"));
		}
		else if (ts.Days > 30)
		{
			int months = ts.Days / 30;
			if (ts.Days % 30 >= 15)
				months++;

			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", months, (months != 1) ? Custom.GetLocalizeStr("months") : Custom.GetLocalizeStr("month"), Custom.GetLocalizeStr("ago"));
		}
		else if (ts.Days > 0)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", ts.Days, (ts.Days != 1) ? Custom.GetLocalizeStr("days") : Custom.GetLocalizeStr("day"), Custom.GetLocalizeStr("ago"));
		}
		else if (ts.Hours > 0)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", ts.Hours, (ts.Hours != 1) ? Custom.GetLocalizeStr("hours") : Custom.GetLocalizeStr("hour"), Custom.GetLocalizeStr("ago"));
		}
		else if (ts.Minutes > 0)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", ts.Minutes, (ts.Minutes != 1) ? Custom.GetLocalizeStr("minutes") : Custom.GetLocalizeStr("minute"), Custom.GetLocalizeStr("ago"));
		}
		else if (ts.Seconds > 5)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", ts.Seconds, Custom.GetLocalizeStr("seconds"), Custom.GetLocalizeStr("ago"));
		}

		return Custom.GetLocalizeStr("Just Now");
	}

	public static string ToReadableTime(long _utcTime)
	{
		DateTime sDate = UtcTimestampToDate(_utcTime);
		// Subtracting the epoch leaves exactly _utcTime seconds, so this formats a duration, not a
		// date: 90 gives "1 minute". Spans of 3 seconds or less give "Now".
		TimeSpan ts = sDate - UtcTimestampToDate(0);

		if (ts.Days > 365)
		{
			int years = ts.Days / 365;
			if (ts.Days % 365 >= 183)
				years++;

			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", years, (years != 1) ? Custom.GetLocalizeStr("years") : Custom.GetLocalizeStr("year"));
		}
		else if (ts.Days > 30)
		{
			int months = ts.Days / 30;
			if (ts.Days % 30 >= 15)
				months++;

			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", months, (months != 1) ? Custom.GetLocalizeStr("months") : Custom.GetLocalizeStr("month"));
		}
		else if (ts.Days > 0)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", ts.Days, (ts.Days != 1) ? Custom.GetLocalizeStr("days") : Custom.GetLocalizeStr("day"));
		}
		else if (ts.Hours > 0)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", ts.Hours, (ts.Hours != 1) ? Custom.GetLocalizeStr("hours") : Custom.GetLocalizeStr("hour"));
		}
		else if (ts.Minutes > 0)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", ts.Minutes, (ts.Minutes != 1) ? Custom.GetLocalizeStr("minutes") : Custom.GetLocalizeStr("minute"));
		}
		else if (ts.Seconds > 3)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", ts.Seconds, Custom.GetLocalizeStr("seconds"));
		}

		return Custom.GetLocalizeStr("Now");
	}

	public static GameObject CreateObject(GameObject prefab, Transform parent = null)
	{
		// The instance is created at the world origin. With a parent, SetParent keeps world
		// placement, so the local position and rotation are reset afterwards and the prefab's
		// scale is copied.
		GameObject go = MonoBehaviour.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		if (parent != null)
		{
			go.transform.SetParent(parent);
			go.transform.localScale = prefab.transform.localScale;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}

		return go;
	}

	public static Vector3 GetRelativePosition(Transform origin, Transform other)
	{
		// Projects the offset onto the origin's right, up and forward axes, giving origin-local
		// coordinates with scale ignored. Example: an origin at zero facing +z and another at
		// (0,0,5) gives (0,0,5).
		Vector3 delta = other.position - origin.position;
		Vector3 relative = Vector3.zero;

		relative.x = Vector3.Dot(delta, origin.right.normalized);
		relative.y = Vector3.Dot(delta, origin.up.normalized);
		relative.z = Vector3.Dot(delta, origin.forward.normalized);

		return relative;
	}

	public static Resolutions GetResolution(float aspect)
	{
		// Aspect times 100, floored: 16:9 is 1.777... and gives 177. Each ratio accepts two
		// neighbouring values so that it maps the same whichever integer the floor lands on.
		// Unlisted values such as 200 fall back to R4_3.
		int res = Mathf.FloorToInt(aspect * 100);

		//w:h
		switch (res)
		{
			case 160: return Resolutions.R16_10;
			case 159: return Resolutions.R16_10;
			case 166: return Resolutions.R5_3;
			case 167: return Resolutions.R5_3;
			case 132: return Resolutions.R4_3;
			case 133: return Resolutions.R4_3;
			case 177: return Resolutions.R16_9;
			case 178: return Resolutions.R16_9;
			case 150: return Resolutions.R3_2;

			default: return Resolutions.R4_3;
		}
	}

	public static ScoreType GetScoreType(MissionType missionType)
	{
		// Classic, and any mission type not tested below, keep the Distance default.
		ScoreType scoreType = ScoreType.Distance;

		if (missionType == MissionType.TimeTrial)
		{
			scoreType = ScoreType.TimeTrial;
		}
		else if (missionType == MissionType.Distance)
		{
			scoreType = ScoreType.Distance;
		}
		else if (missionType == MissionType.Drift)
		{
			scoreType = ScoreType.Drift;
		}
		else if (missionType == MissionType.Overtake)
		{
			scoreType = ScoreType.Overtake;
		}
		else if (missionType == MissionType.Classic)
		{
		}

		return scoreType;
	}

	public static string ToRank(float pos)
	{
		// Only 1, 2 and 3 get special suffixes; everything else gets "th", so 11 gives "11th" and
		// 21 gives "21th".
		if (pos == 1)
			return "1st";

		else if (pos == 2)
			return "2nd";

		else if (pos == 3)
			return "3rd";

		return pos + "th";
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		// Shifts by a single turn only when beyond ±360, then clamps: -370 becomes -10 before
		// Mathf.Clamp.
		if (angle < -360F)
			angle += 360F;

		if (angle > 360F)
			angle -= 360F;

		return Mathf.Clamp(angle, min, max);
	}

	public static float GetScreenSize()
	{
		// Diagonal in inches, using 96 dpi when Unity reports 0. Example: 1920x1080 at 96 dpi is
		// about 22.9.
		float dpi = Screen.dpi;
		if (dpi == 0)
			dpi = 96;

		return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / dpi;
	}

	public static bool IsTablet()
	{
		// A diagonal of 6 inches or more counts as a tablet; IsPhone is its exact negation.
		return Custom.GetScreenSize() >= 6;
	}

	public static bool IsPhone()
	{
		return !IsTablet();
	}

	public static string CreateClient()
   {
       // Integer Random.Range excludes its maximum, so each number is 0 to 99998, and the two
       // numbers surround Utils.randomString(20).
       string client = UnityEngine.Random.Range(0, 99999) + Utils.randomString(20) + UnityEngine.Random.Range(0, 99999);
       return client;
   }

   public static string stripslahes(string InputTxt)
   {
       string Result = InputTxt;
       try
       {
           // Removes a backslash that precedes one of the octal-listed characters, keeping that
           // character: \' becomes ' and \\ becomes \. On a regex error the message is logged and
           // the input is returned unchanged.
           Result = Regex.Replace(InputTxt, @"(\\)([\000\010\011\012\015\032\042\047\134\140])", "$2");
       }
       catch (Exception Ex)
       {
           DebugLog(Ex.Message, Custom.DebugType.None);
       }
       return Result;
   }

   public static bool ArrayContains(object[] _array, object _searchObj)
   {
       bool isContains = Array.Exists(_array, obj => obj.Equals(_searchObj));
       return isContains;
   }

   public static string GetLocalizeStr(string key, string[] replacements)
   {
       // Returns the key itself with %rep_me0%, %rep_me1% and so on replaced by the entries at
       // those indexes; a null array leaves the key unchanged.
       string val = key;
       if (replacements != null)
       {
           for (int i = 0; i < replacements.Length; i++)
           {
               val = val.Replace("%rep_me"+i.ToString()+"%", replacements[i]);
           }
       }
       return val;
   }

    public static string GetLocalizeStr(string key, string replacement="")
    {
        string val = key;
        // An empty or null replacement leaves %rep_me0% in the text.
        if(!string.IsNullOrEmpty(replacement))
        {
            val = val.Replace("%rep_me0%", replacement);
        }
        return val;
    }

    public static void ClearNodes(Transform _parent)
    {
        // The result includes _parent itself, hence the skip. In edit mode, DestroyImmediate on a
        // node also destroys its descendants, and Unity's overloaded null compare then makes the
        // later entries test as null, so they are skipped.
        Transform[] tlist = _parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < tlist.Length; i++)
        {
            if (tlist[i] != _parent && tlist[i] != null)
            {
                if (Application.isPlaying)
                    MonoBehaviour.Destroy(tlist[i].gameObject);
                else
                    MonoBehaviour.DestroyImmediate(tlist[i].gameObject);
            }
        }
    }

    public static string RandomUser()
    {
        // Numeric-only GetRandomStr, so the suffix is 5 characters of a shuffled timestamp.
        return "Player " + GetRandomStr(true, false, 5);
    }

   public static string GetTimestamp(DateTime value) {
       // Eighteen digits, down to ten-thousandths of a second.
       return value.ToString("yyyyMMddHHmmssffff");
   }

   public static string GetHashSha256(string text) {
       byte[] bytes = Encoding.UTF8.GetBytes(text);
       SHA256Managed hashstring = new SHA256Managed();
       byte[] hash = hashstring.ComputeHash(bytes);
       string hashString = string.Empty;
       foreach (byte x in hash) {
           // Lowercase hex, 64 characters for the 32-byte digest.
           hashString += string.Format("{0:x2}", x);
       }
       return hashString;
   }
 
   public static string ToPrecent(int val)
   {
       // The percent sign comes first: 25 gives "%25".
       return string.Format("%{0}", val);
   }

   public static bool ContainsKeys(Dictionary<string,string[]> dictionary, string[] keys)
   {
       // Every key must be present; an empty keys array returns true.
       return keys.All(dictionary.ContainsKey);
   }

   public static string GetShortLanguage(string language)
   {
       //EN,TR
       string retVal = "EN";
       // Null and any name other than the two listed return "EN".
       if (language != null)
       {
           switch (language)
           {
               case "English":
                   return "EN";
               case "Turkish":
                   return "TR";
               default:
                   break;
           }
       }
       return retVal;
   }

   public static string ToScoreFormat(ScoreType _type, long score, bool addUnit = false)
   {
       // Non-positive scores short-circuit to "0", or to "-'-.-" for time trial. TimeTrial scores
       // are milliseconds passed to Time2String(long). Types without a case return an empty
       // string.
       switch (_type)
       {
           case ScoreType.Distance:
               {
                   if (score <= 0)                    
                       return "0";

                   string ret = ToCurrency(score);
					if (addUnit)
						ret += "m";

                   return ret;
               }
           case ScoreType.Drift:
               {
                   if (score <= 0)
                       return "0";

                   string ret = ToCurrency(score);
					if (addUnit)
						ret += "hit";

                   return ret;
               }
           case ScoreType.Overtake:
               {
                   if (score <= 0)
                       return "0";

                   string ret = ToString(score);
					if (addUnit)
						ret += "cars";

                   return ret;
               }
           case ScoreType.TimeTrial:
               {
                   if (score <= 0)
                       return "-'-.-";

                   return Time2String(score);
               }
       }

       return string.Empty;
   }

   public static string ToScoreFormat(MissionType _type, long score, bool addUnit = false)
   {
       // Unlike the ScoreType overload, there is no guard for zero or negative scores. Classic
       // shows a rank when addUnit is set, so 2 gives "2nd", and a plain number otherwise.
       switch (_type)
       {
           case MissionType.Distance:
               {
                   string ret = ToCurrency(score);
					if (addUnit)
						ret += "m";

                   return ret;
               }
           case MissionType.Drift:
               {
                   string ret = ToCurrency(score);
					if (addUnit)
						ret += "hit";

                   return ret;
               }
           case MissionType.Overtake:
               {
                   string ret = ToString(score);
					if (addUnit)
						ret += "cars";

                   return ret;
               }
           case MissionType.TimeTrial:
               {
                   return Time2String(score);
               }
           case MissionType.Classic:
               {
                   if (addUnit)
                       return Custom.ToRank(score);

                   return Custom.ToString(score);
               }
       }

       return string.Empty;
   }

   public static long GetMin(long a1, long a2)
   {
           // On a tie, a1 is returned.
           if (a1 < a2)
               return a1;
           else if (a2 < a1)
               return a2;

           return a1;
   }

   public static long GetMax(long a1, long a2)
   {
           // On a tie, a1 is returned.
           if (a1 < a2)
               return a2;
           else if (a2 < a1)
               return a1;

           return a1;
   }

   public static ScoreType MissionTypeToScoreType(MissionType _missionType)
   {
       switch (_missionType)
       {
           case MissionType.Distance:
               return ScoreType.Distance;
           case MissionType.Drift:
               return ScoreType.Drift;
           case MissionType.Overtake:
               return ScoreType.Overtake;
           case MissionType.TimeTrial:
               return ScoreType.TimeTrial;
       }        

       // Classic and other unlisted mission types map to Drift here, while GetScoreType maps them
       // to Distance.
       return ScoreType.Drift;
   }

   public static Transform CreateNewGameObject(string m_name, Vector3 pos, Transform m_parent = null)
   {
       GameObject go = new GameObject(m_name);
       if (m_parent != null)
       {
           // The parent is set before the position, so pos is applied in world space.
           go.transform.parent = m_parent;
       }
       go.transform.position = pos;
       return go.transform;
   }

   public static string[] SplitUc(string str)
   {
       StringBuilder r = new StringBuilder();

       // Inserts a space before each uppercase character except the first, then splits on spaces:
       // "MaxSpeed" gives ["Max","Speed"] and "ABC" gives ["A","B","C"]. Existing spaces also
       // split, and doubled spaces leave empty entries.
       for (int i = 0; i < str.Length; i++)
       {
           char c = str[i];
           if (char.IsUpper(c) && r.Length > 0)
           {
               // it's an upper case i.e. ABCD|E (| is cursor position) so we must add a space, 
               // otherwise "ABCDE" would appear instead of the wanted "ABCD E"
               r.Append(' ');
           }

           r.Append(c);
       }
       return ExplodeStr(r.ToString(), ' ');
   }

   public static string[] ExplodeStr(string str, char seperator)
   {
       return str.Split(new char[] { seperator });
   }

    public static string[] SplitUpperCase(string source)
    {
        // Zero-width split before each ASCII A-Z not at the start, so unlike SplitUc it ignores
        // non-ASCII capitals and keeps spaces.
        return Regex.Split(source, @"(?<!^)(?=[A-Z])");
    }

   public static string Shuffle(string str)
   {
       // Fisher-Yates shuffle: each step swaps position n with a random index from 0 to n.
       char[] array = str.ToCharArray();
       System.Random rng = new System.Random();
       int n = array.Length;
       while (n > 1)
       {
           n--;
           int k = rng.Next(n + 1);
           var value = array[k];
           array[k] = array[n];
           array[n] = value;
       }
       return new string(array);
   }

   public static string GetRandomStr(bool addNumeric = true, bool addString = true, int count=10)
   {
       // With both sources off, a fixed string is returned.
       if (!addNumeric && !addString)
           return "nanik";

       string strNumeric = string.Empty;
       if (addNumeric)
           strNumeric = GetTimestamp(DateTime.Now);

       string strString = string.Empty;
       if (addString)
           strString = Utils.randomString(25);
       
       // The timestamp contributes 18 digits. Example, numeric only: delta 2 gives leftCount
       // 18-2-1 = 15, so count 5 returns 5 characters from index 2, while count 20 exceeds 15 and
       // returns those 15.
       string allString = Shuffle(strNumeric + strString);
       int fixCount = allString.Count();
       
       //Rasgele baslayalim 0-3 arasi farkli karakterlerle
       int delta = UnityEngine.Random.Range(0, 4);

       //Bitirirken 1 eksik kalsin
       int leftCount = fixCount - delta - 1;
       if (count > 0 && count <= leftCount)
           return allString.Substring(delta, count);

       // The fallback length is capped at 30 characters.
       if (leftCount > 30)
           leftCount = 30;

       return allString.Substring(delta, leftCount);
   }

   public static long GetMaxScore(MissionType missionType, long score1, long score2)
   {
       if(missionType == MissionType.TimeTrial)
       {
           // For time trials, lower is better and values at or below zero count as no score:
           // (4000,5000) gives 4000, (0,5000) gives 5000 and (4000,0) gives 4000. All other types
           // keep the larger value.
           if (score1 > 0 && (score1 < score2 || score2 <= 0))
               return score1;
           else
               return score2;
       }
       
       if (score1 > score2)
           return score1;
       else
           return score2;
   }

    public static long GetBestScore(ScoreType scoreType, long score1, long score2)
    {
        // Same rule as GetMaxScore, keyed by ScoreType.
        if (scoreType == ScoreType.TimeTrial)
        {
            if (score1 > 0 && (score1 < score2 || score2 <= 0))
                return score1;
            else
                return score2;
        }

        if (score1 > score2)
            return score1;
        else
            return score2;
    }

    public static void LogError(string err)
    {
        // Same ##### framing as DebugLog, but always logged as an error.
        Debug.LogError("##### " + err + " #####");
    }

    public static string Base64Encode(string plainText)
    {
        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    public static string Base64Decode(string base64EncodedData)
    {
        // Input that is not valid Base64 makes FromBase64String throw FormatException.
        var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    public static List<T> Randomize<T>(List<T> list)
    {
        List<T> randomizedList = new List<T>();
        System.Random rnd = new System.Random();
        // Drains the caller's list: it is left empty and its items appear in the returned list in
        // random order.
        while (list.Count > 0)
        {
            int index = rnd.Next(0, list.Count);
            randomizedList.Add(list[index]);
            list.RemoveAt(index);
        }

        return randomizedList;
    }

   // Game Extensions //
    /// <summary>
    /// Convert a Position in a Vector3
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector3 toVector3(Position v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    /// <summary>
    /// Convert a Vector3 in a Position
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Position fromVector3(Vector3 v)
    {
        return new Position(v.x, v.y, v.z);
    }

    /// <summary>
    /// Convert a Rotation in a Quaternion
    /// </summary>
    /// <param name="q"></param>
    /// <returns></returns>
    public static Quaternion toQuaternion(Rotation q)
    {
        // Copies the four components as they are, without normalising.
        return new Quaternion(q.x, q.y, q.z, q.w);
    }

    /// <summary>
    /// Convert a Quaternion in a Rotation
    /// </summary>
    /// <param name="q"></param>
    /// <returns></returns>
    public static Rotation fromQuaternion(Quaternion q)
    {
        return new Rotation(q.x, q.y, q.z, q.w);
    }

	public static bool isObjectOnScreen(Camera _camera, Transform _obj)
	{
		Vector3 screenPos = _camera.WorldToViewportPoint(_obj.position);
		// Viewport coordinates: z > 0 means in front of the camera. x accepts -0.22 to 1.4, wider
		// than the visible 0 to 1, while y must be strictly inside 0 to 1. Only the pivot position
		// is tested.
		bool onScreen = screenPos.z > 0 && screenPos.x > -0.22F && screenPos.x < 1.4F && screenPos.y > 0 && screenPos.y < 1;

		return onScreen;
	}

	public static string ToDriftScore(long _score)
   	{
		// The long overload puts a space before "Hits": 1234 gives "1,234 Hits".
		return string.Format(CultureInfo.InvariantCulture, "{0:N00} Hits", _score).Trim();
   	}

	public static string ToDistanceScore(long _score)
	{
		// 1234 gives "1,234 M".
		return string.Format(CultureInfo.InvariantCulture, "{0:N00} M", _score).Trim();
	}

	public static string ToExtendedTimeScore(int _score)
	{
		return string.Format("+{0}", _score);
	}

   	public static string ToDriftScore(int _score) {
        // The int overload has no space and a lowercase unit: 1234 gives "1,234hits".
        return string.Format(CultureInfo.InvariantCulture, "{0:N00}hits", _score).Trim();
   	}

	public static string ToDistanceScore(int _score)
	{
		return Custom.ToDistanceFormat2(_score);
	}

	public static string ToPosScore(int _score) {
        return Custom.ToRank(_score);
    }

    public static string ToStringFormat(int val)
    {
        return string.Format("{0}", val);
    }

    public static string ToStringFormat(object val)
    {
        return string.Format("{0}", val);
    }

    public static string ToPtsOrMoney(int val, bool isMoney)
    {        
        // Money goes through ToCurrency, so non-positive values show "0"; points show as grouped
        // numbers with "pts", e.g. "1,200pts".
        if(isMoney)
            return ToCurrency(val);

        return ToPts(val);
    }

    public static string ToPts(int val)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:N00}pts", val).Trim();
    }

    public static bool DetectGPU(string searchGPU, string graphicsDeviceName)
    {        
        graphicsDeviceName = graphicsDeviceName.ToLower();
        // Both strings are lowercased and the search is split on single spaces. The result is true
        // only when every word occurs somewhere in the device name as a substring, so "abc 12"
        // matches "abc (x) 120".
        searchGPU = searchGPU.ToLower().TrimStart().TrimEnd();

        string[] subs = searchGPU.Split(' ');
        
        int matchCount = 0;
        for (int k = 0; k < subs.Length; k++)
        {
            if (graphicsDeviceName.Contains(subs[k]))
            {
                matchCount++;
            }
        }

        return (matchCount == subs.Length);
    }
    
}
