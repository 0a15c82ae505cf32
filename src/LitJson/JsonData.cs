/*
 * Declares a delegate that builds an IJsonWrapper, and a struct holding a member's reflection
 * info, whether it is a field, and its type.
 */
using System;
using System.Reflection;

namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory ();

	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
