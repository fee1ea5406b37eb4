// Stand-in for FMOD Studio's C# API and FMOD for Unity (the FMOD plug-in is not available here): events keep their values, no sound is made.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
	public enum RESULT { OK }

	public struct ATTRIBUTES_3D
	{
		public Vector3 position, velocity, forward, up;
	}
}

namespace FMOD.Studio
{
	public enum EVENT_PROPERTY { MINIMUM_DISTANCE = 3, MAXIMUM_DISTANCE = 4 }
	public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

	public class ParameterInstance
	{
		float mValue;

		public RESULT getValue(out float value) => EventInstance.Set(out value, mValue);
		public RESULT setValue(float value) => EventInstance.Set(out mValue, value);
	}

	public class EventInstance
	{
		readonly Dictionary<string, ParameterInstance> mParams = new Dictionary<string, ParameterInstance>();
		readonly Dictionary<EVENT_PROPERTY, float> mProps = new Dictionary<EVENT_PROPERTY, float>();
		ATTRIBUTES_3D mAttributes;
		bool mPaused, mPlaying;
		float mVolume = 1f;

		public RESULT getParameter(string name, out ParameterInstance instance)
		{
			// Any name gets a parameter, made on first use; FMOD Studio gives an error result for
			// a name the event does not define.
			if (!mParams.TryGetValue(name, out instance)) mParams[name] = instance = new ParameterInstance();
			return RESULT.OK;
		}

		internal static RESULT Set<T>(out T field, T value)
		{
			field = value;
			return RESULT.OK;
		}

		public RESULT getPaused(out bool paused) => Set(out paused, mPaused);
		public RESULT setPaused(bool paused) => Set(out mPaused, paused);
		public RESULT set3DAttributes(ATTRIBUTES_3D attributes) => Set(out mAttributes, attributes);
		public RESULT setProperty(EVENT_PROPERTY index, float value) => Set(out float _, mProps[index] = value);
		public RESULT setVolume(float volume) => Set(out mVolume, volume);
		public RESULT start() => Set(out mPlaying, true);
		public RESULT stop(STOP_MODE mode) => Set(out mPlaying, false);
		public RESULT release() => Set(out mPlaying, false);
	}
}

namespace FMODUnity
{
	public static class RuntimeManager
	{
		static Transform listener;

		/// <summary>
		/// The path is ignored, so every path gives an instance; FMOD for Unity throws for an event
		/// path it cannot find.
		/// </summary>
		public static FMOD.Studio.EventInstance CreateInstance(string path) => new FMOD.Studio.EventInstance();
		public static void SetListenerLocation(Transform transform) => listener = transform;
	}

	public static class RuntimeUtils
	{
		public static FMOD.ATTRIBUTES_3D To3DAttributes(Transform transform, Rigidbody rigidbody = null)
		{
			return new FMOD.ATTRIBUTES_3D
			{
				position = transform.position,
				forward = transform.forward,
				up = transform.up,
				velocity = rigidbody != null ? rigidbody.velocity : Vector3.zero
			};
		}
	}
}
