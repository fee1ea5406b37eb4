// Stand-in for the TypeReferences plug-in (ClassTypeReference, ClassExtends), which is not available here.
using System;

namespace TypeReferences
{
	[Serializable]
	public class ClassTypeReference
	{
		[UnityEngine.SerializeField] string _classRef;
		Type type;

		public ClassTypeReference() { }
		public ClassTypeReference(Type type) => Type = type;

		// Saved as "TypeName, AssemblyName", as the plug-in does, so data files can name the class.
		public Type Type
		{
			get => type ??= string.IsNullOrEmpty(_classRef) ? null : System.Type.GetType(_classRef);
			set
			{
				type = value;
				_classRef = value == null ? "" : value.FullName + ", " + value.Assembly.GetName().Name;
			}
		}

		public static implicit operator ClassTypeReference(Type type) => new ClassTypeReference(type);
		public static implicit operator Type(ClassTypeReference reference) => reference?.Type;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class ClassTypeConstraintAttribute : Attribute { }

	public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
	{
		public ClassExtendsAttribute(Type baseType) { }
	}
}
