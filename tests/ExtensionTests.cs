/*
 * Compares each loaded record with the table built by hand in Test: invoking Test's
 * <Name>_makeInfos fills its static <Name>_infos pointer field, and the record's words, menu name
 * and editor name must match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FusionSharp.Builder;
using Xunit;

namespace FusionSharp.Tests
{
	public unsafe class ExtensionTests
	{
		[Fact]
		public void LoadedRecordsMatchTheHandBuiltTables()
		{
			var aces = new (IReadOnlyList<ACEInfo> List, int Code, string Name)[]
			{
				(Extension.Conditions, 0, "Condition"),
				(Extension.Conditions, 1, "Condition1"),
				(Extension.Actions, 0, "Action"),
				(Extension.Expressions, 0, "Expression"),
				(Extension.Expressions, 1, "Expression2"),
				(Extension.Expressions, 2, "Expression3"),
			};
			foreach (var ace in aces)
			{
				// The hand-built table exists only after this call, so it must come before the
				// field is read.
				typeof(Test).GetMethod(ace.Name + "_makeInfos").Invoke(null, null);
				// Reflection boxes a pointer-typed field value, and Pointer.Unbox gets the address
				// back.
				var expected = (short*)Pointer.Unbox(typeof(Test).GetField(ace.Name + "_infos").GetValue(null));
				var attribute = typeof(Test).GetMethod(ace.Name).GetCustomAttribute<ACEAttribute>();
				var info = ace.List[ace.Code];
				// The length comes from the expected count word, so both tables are compared over
				// the same number of words.
				int length = 3 + 2 * expected[2];
				Assert.Equal(new ReadOnlySpan<short>(expected, length).ToArray(), new ReadOnlySpan<short>(info.EventInfo, length).ToArray());
				Assert.Equal(attribute.MenuName, info.MenuName);
				Assert.Equal(attribute.EditorName, info.EditorName);
			}
		}
	}
}
