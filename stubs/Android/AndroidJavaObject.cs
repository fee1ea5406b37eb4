// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass, which call into Java through JNI (there is no Java here).
// A call goes to the C# stand-in class of the same full name in this assembly: com.sdkcalloct.UnityCallOctOnline,
// paycom.payoctnew.PayCallOctOnline and com.unity3d.player.UnityPlayer.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		private Type javaClass
		{
			get
			{
				Type type = typeof(AndroidJavaObject).Assembly.GetType(className);
				if (type == null)
				{
					throw new Exception("java.lang.ClassNotFoundException: " + className);
				}
				return type;
			}
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallStatic<object>(methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)javaClass.GetMethod(methodName).Invoke(null, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)javaClass.GetField(fieldName).GetValue(null);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
