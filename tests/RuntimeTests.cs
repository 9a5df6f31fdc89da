using System;
using System.IO;
using Xunit;

namespace FusionSharp.Tests
{
	/// <summary>
	/// Each ACE of Test.cs run through the extension entry class and the stand-in runtime.
	/// </summary>
	public class RuntimeTests
	{
		/// <summary>
		/// Captures everything Main writes and fails the test unless Main returns 0.
		/// </summary>
		static string Run(params string[] args)
		{
			var console = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try
			{
				Assert.Equal(0, Program.Main(args));
				return output.ToString().Trim();
			}
			finally
			{
				// Restoring Console.Out in finally keeps later tests writing to the real console
				// even when an assertion throws.
				Console.SetOut(console);
			}
		}

		[Theory]
		[InlineData("same", "same", "true")]
		[InlineData("same", "other", "false")]
		public void CompareTwoStrings(string p1, string p2, string expected)
		{
			Assert.Equal(expected, Run("condition", "0", p1, p2));
		}

		/// <summary>
		/// An int and a float are compared by value, so 3 and 3.0 match while 3 and 3.5 do not.
		/// </summary>
		[Theory]
		[InlineData("3", "3.0", "true")]
		[InlineData("3", "3.5", "false")]
		public void FloatAndInt(string p1, string p2, string expected)
		{
			Assert.Equal(expected, Run("condition", "1", p1, p2));
		}

		[Fact]
		public void ConsoleLog()
		{
			Assert.Equal("hello there", Run("action", "0", "hello there"));
		}

		[Fact]
		public void AddTwoNumbersReturnsAFloat()
		{
			// The float flag makes Main print the result in invariant culture: 1.5 + 2.25 gives
			// 3.75.
			Assert.Equal("3.75", Run("expression", "0", "1.5", "2.25"));
		}

		[Fact]
		public void AddTwoStrings()
		{
			Assert.Equal("foobar", Run("expression", "1", "foo", "bar"));
		}

		[Fact]
		public void Uppercase()
		{
			// One value for a one-parameter expression; a different count would make Main return
			// 1.
			Assert.Equal("ABC", Run("expression", "2", "aBc"));
		}
	}
}
