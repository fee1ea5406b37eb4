// Stand-in for UnityEngine's inspector and component attributes, UnityEngine.Events delegates and the UnityEngine.UI namespace (the engine is not available here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class DisallowMultipleComponent : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name and order are dropped; Unity uses them to place the component in the
		/// editor's Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName, int order = 0) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	public sealed class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header) { }
	}
	public sealed class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip) { }
	}
	public sealed class SpaceAttribute : PropertyAttribute
	{
		public SpaceAttribute(float height = 8f) { }
	}
	public sealed class RangeAttribute : PropertyAttribute
	{
		/// <summary>
		/// The bounds are dropped; Unity uses them only to draw an inspector slider and does not
		/// clamp the field in code.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.UI
{
	static class NamespaceAnchor { }
}
