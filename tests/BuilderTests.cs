/*
 * Checks the short words that Build writes for a record (code, flags, parameter count, one type
 * word per parameter, then one zero word per parameter) and the editor-name fallback.
 */
using System;
using FusionSharp.Builder;
using Xunit;

namespace FusionSharp.Tests
{
	public unsafe class BuilderTests
	{
		static short[] Table(infosEventsV2* info)
		{
			// The length follows that layout: two parameters give 3 + 4 = 7 words.
			return new ReadOnlySpan<short>(info, 3 + 2 * info->nParams).ToArray();
		}

		[Fact]
		public void ACEInfoBuildsCodeFlagsCountTypesAndZeroWords()
		{
			var info = new ActionInfo { Code = 4, Parameters = new[] { ParamType.ExpString, ParamType.Expression } };
			info.Build();
			Assert.Equal(new short[] { 4, 32, 2, 45, 22, 0, 0 }, Table(info.EventInfo));
		}

		[Fact]
		public void ExpressionInfoBuildsReturnTypeInFlagsAndExpParametersAsTypes()
		{
			var info = new ExpressionInfo { Code = 1, ReturnType = ExpReturnType.String, ExpParameters = new[] { ExpParamType.String, ExpParamType.Float } };
			info.Build();
			// For an expression the flags word holds the return type (here 1), followed by the
			// ExpParamType values in their declared order.
			Assert.Equal(new short[] { 1, 1, 2, 3, 2, 0, 0 }, Table(info.EventInfo));
		}

		[Fact]
		public void ExpressionInfoBuildThrowsWithoutExpParameters()
		{
			// Build reads ExpParameters, so an expression record without them cannot be built.
			Assert.ThrowsAny<Exception>(() => new ExpressionInfo().Build());
		}

		[Fact]
		public void EditorNameFallsBackToMenuNameWhenEmpty()
		{
			var info = new ConditionInfo { MenuName = "Menu", EditorName = "" };
			Assert.Equal("Menu", info.EditorName);
			info.EditorName = "Editor";
			Assert.Equal("Editor", info.EditorName);
		}
	}
}
