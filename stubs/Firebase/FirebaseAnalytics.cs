// Stand-in for the Firebase Analytics SDK (Firebase.Analytics), which is not available here: each logged event is
// kept in loggedEvents and written to the log.
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public readonly string name;
		public readonly object value;

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public Parameter(string parameterName, double parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}
	}

	public static class FirebaseAnalytics
	{
		public static readonly List<KeyValuePair<string, Parameter[]>> loggedEvents = new List<KeyValuePair<string, Parameter[]>>();

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			loggedEvents.Add(new KeyValuePair<string, Parameter[]>(name, parameters));
			UnityEngine.Debug.Log("Firebase event " + name + ": " + string.Join(", ", parameters.Select(p => p.name + "=" + p.value)));
		}
	}
}
