/*
 * Marks public static methods as conditions, actions or expressions, and carries the menu and
 * editor text that Extension's static constructor copies into each ACE record.
 */
using System;

namespace FusionSharp
{
	/// <summary>
	/// The menu text and editor text of one ACE, read by the loader.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public abstract class ACEAttribute : Attribute
	{
		public string MenuName;
		public string EditorName;

		protected ACEAttribute(string menuName, string editorName)
		{
			MenuName = menuName;
			EditorName = editorName;
		}
	}

	/// <summary>
	/// The subclass decides the list: the loader tests for ConditionAttribute, then
	/// ActionAttribute, and treats any other ACEAttribute as an expression.
	/// </summary>
	public class ConditionAttribute : ACEAttribute
	{
		public ConditionAttribute(string menuName, string editorName) : base(menuName, editorName)
		{
		}
	}

	public class ActionAttribute : ACEAttribute
	{
		public ActionAttribute(string menuName, string editorName) : base(menuName, editorName)
		{
		}
	}

	public class ExpressionAttribute : ACEAttribute
	{
		public ExpressionAttribute(string menuName, string editorName) : base(menuName, editorName)
		{
		}
	}
}
