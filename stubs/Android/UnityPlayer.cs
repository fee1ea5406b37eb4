// Stand-in for the Java class com.unity3d.player.UnityPlayer: its currentActivity, and UnitySendMessage, through which
// the Java SDKs answer the game. As on Android, a message is not delivered during the call but on the next frame,
// to GameObject.Find(name).SendMessage(method, message).
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

		private static readonly List<string[]> messages = new List<string[]>();
		private static MessageQueue queue;

		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			if (queue == null)
			{
				messages.Clear();
				GameObject go = new GameObject("UnityPlayer");
				Object.DontDestroyOnLoad(go);
				queue = go.AddComponent<MessageQueue>();
			}
			messages.Add(new[] { gameObjectName, methodName, message });
		}

		private class MessageQueue : MonoBehaviour
		{
			void Update()
			{
				string[][] due = messages.ToArray();
				messages.Clear();
				foreach (string[] m in due)
				{
					GameObject go = GameObject.Find(m[0]);
					if (go != null)
					{
						go.SendMessage(m[1], m[2]);
					}
				}
			}
		}
	}
}
