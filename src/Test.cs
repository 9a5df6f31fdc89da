/*
 * Sample extension methods, each paired with a wrapper and a makeInfos method. The wrapper pulls
 * its arguments from the runtime through SDK calls and converts the result; makeInfos hand-builds
 * the same short-array block that ACEInfo.Build produces. The menuName and editorName constants
 * repeat the attribute texts. Each _infos pointer stays null until its makeInfos runs.
 */
using System;

namespace FusionSharp
{
	public unsafe static class Test
	{
		[Condition("Compare two strings", "if %0 == %1")]
		public static bool Condition(LPRDATA* lprData, string p1, string p2)
		{
			return p1 == p2;
		}
		
		[Condition("Float and int", "Testb1")]
		public static bool Condition1(LPRDATA* lprData, int p1, float p2)
		{
			// p1 is converted to float before the comparison, so large ints can round: 16777217
			// becomes 16777216 and then equals p2 = 16777216f.
			return p1 == p2;
		}

		[ActionAttribute("Console log", "Log %0")]
		public static void Action(LPRDATA* lprData, string p1)
		{
			Console.WriteLine(p1);
		}

		[Expression("Add two numbers", "Add(")]
		public static float Expression(LPRDATA* lprData, float p1, float p2)
		{
			return p1 + p2;
		}

		[Expression("Add two strings", "Add$(")]
		public static string Expression2(LPRDATA* lprData, string p1, string p2)
		{
			return p1 + p2;
		}

		[Expression("Uppercase", "Upper$(")]
		public static string Expression3(LPRDATA* lprData, string p1)
		{
			return p1.ToUpper();
		}

		/// <summary>
		/// The string parameters are read one after another from the runtime in order, so swapping
		/// these two calls swaps p1 and p2; param1 and param2 are not used.
		/// </summary>
		public static int Condition_wrapper(LPRDATA* rdPtr, int param1, int param2)
		{
			string p1 = SDK.CNC_GetStringParameter(rdPtr);
			string p2 = SDK.CNC_GetStringParameter(rdPtr);
			// The bool becomes 1 for true and 0 for false, the int that the ConditionCallback
			// shape returns.
			return Condition(rdPtr, p1, p2) ? 1 : 0;
		}

		public static short* Condition_infos;
		public const string Condition_menuName = "Compare two strings";
		public const string Condition_editorName = "if %0 == %1";
		public static void Condition_makeInfos()
		{
			// 14 bytes hold 7 shorts: code, flags, parameter count, two type codes and two zeros,
			// the layout ACEInfo.Build gives for two parameters. Writing index 5 before index 4
			// makes no difference.
			Condition_infos = SDK.AllocBytes(14);
			short* infosPointer = Condition_infos;
			// This uses code 0 and Condition1 uses code 1. Actions and expressions number their
			// own codes from 0 as well.
			infosPointer[0] = 0;
			infosPointer[1] = 32;
			infosPointer[2] = 2;
			infosPointer[3] = (short)ParamType.ExpString;
			infosPointer[5] = 0;
			infosPointer[4] = (short)ParamType.ExpString;
			infosPointer[6] = 0;
		}

		public static int Condition1_wrapper(LPRDATA* rdPtr, int param1, int param2)
		{
			// The int is fetched before the float, the same order as the two type slots in
			// Condition1_infos.
			int p1 = SDK.CNC_GetIntParameter(rdPtr);
			float p2 = SDK.CNC_GetFloatParameter(rdPtr);
			return Condition1(rdPtr, p1, p2) ? 1 : 0;
		}

		public static short* Condition1_infos;
		public const string Condition1_menuName = "Float and int";
		public const string Condition1_editorName = "Testb1";
		public static void Condition1_makeInfos()
		{
			Condition1_infos = SDK.AllocBytes(14);
			short* infosPointer = Condition1_infos;
			infosPointer[0] = 1;
			infosPointer[1] = 32;
			infosPointer[2] = 2;
			// Both slots use Expression, one type code for the int and the float alike; the
			// wrapper's getters decide how each one is read.
			infosPointer[3] = (short)ParamType.Expression;
			infosPointer[5] = 0;
			infosPointer[4] = (short)ParamType.Expression;
			infosPointer[6] = 0;
		}

		public static short Action_wrapper(LPRDATA* rdPtr, int param1, int param2)
		{
			string p1 = SDK.CNC_GetStringParameter(rdPtr);
			Action(rdPtr, p1);
			// An action has no result, so 0 is returned after the call.
			return 0;
		}

		public static short* Action_infos;
		public const string Action_menuName = "Console log";
		public const string Action_editorName = "Log %0";
		public static void Action_makeInfos()
		{
			// One parameter gives 3 header shorts plus a type and a zero: 5 shorts, or 10 bytes.
			Action_infos = SDK.AllocBytes(10);
			short* infosPointer = Action_infos;
			infosPointer[0] = 0;
			infosPointer[1] = 32;
			infosPointer[2] = 1;
			infosPointer[3] = (short)ParamType.ExpString;
			infosPointer[4] = 0;
		}

		public static nint Expression_wrapper(LPRDATA* rdPtr, int param1)
		{
			// The first parameter is read with the First getter and any later one with the Next
			// getter, both given param1.
			float p1 = SDK.CNC_GetFirstExpressionParameterFloat(rdPtr, param1);
			float p2 = SDK.CNC_GetNextExpressionParameterFloat(rdPtr, param1);
			// ReturnFloat is called before returning, and the float sum travels back as an nint
			// through SDK.ToInt, matching the Double return code set in Expression_makeInfos.
			SDK.ReturnFloat(rdPtr);
			return SDK.ToInt(Expression(rdPtr, p1, p2));
		}

		public static short* Expression_infos;
		public const string Expression_menuName = "Add two numbers";
		public const string Expression_editorName = "Add(";
		public static void Expression_makeInfos()
		{
			Expression_infos = SDK.AllocBytes(14);
			short* infosPointer = Expression_infos;
			infosPointer[0] = 0;
			// Here flags holds the return type rather than 32, as ExpressionInfo.Build does.
			infosPointer[1] = (short)ExpReturnType.Double;
			infosPointer[2] = 2;
			infosPointer[3] = (short)ExpParamType.Float;
			infosPointer[5] = 0;
			infosPointer[4] = (short)ExpParamType.Float;
			infosPointer[6] = 0;
		}

		public static nint Expression2_wrapper(LPRDATA* rdPtr, int param1)
		{
			string p1 = SDK.CNC_GetFirstExpressionParameterString(rdPtr, param1);
			string p2 = SDK.CNC_GetNextExpressionParameterString(rdPtr, param1);
			SDK.ReturnString(rdPtr);
			// After ReturnString, the string result goes back as the nint that SDK.GetStringPtr
			// gives.
			return SDK.GetStringPtr(Expression2(rdPtr, p1, p2));
		}

		public static short* Expression2_infos;
		public const string Expression2_menuName = "Add two strings";
		public const string Expression2_editorName = "Add$(";
		public static void Expression2_makeInfos()
		{
			Expression2_infos = SDK.AllocBytes(14);
			short* infosPointer = Expression2_infos;
			infosPointer[0] = 1;
			infosPointer[1] = (short)ExpReturnType.String;
			infosPointer[2] = 2;
			infosPointer[3] = (short)ExpParamType.String;
			infosPointer[5] = 0;
			infosPointer[4] = (short)ExpParamType.String;
			infosPointer[6] = 0;
		}

		public static nint Expression3_wrapper(LPRDATA* rdPtr, int param1)
		{
			string p1 = SDK.CNC_GetFirstExpressionParameterString(rdPtr, param1);
			SDK.ReturnString(rdPtr);
			return SDK.GetStringPtr(Expression3(rdPtr, p1));
		}

		public static short* Expression3_infos;
		public const string Expression3_menuName = "Uppercase";
		public const string Expression3_editorName = "Upper$(";
		public static void Expression3_makeInfos()
		{
			Expression3_infos = SDK.AllocBytes(10);
			short* infosPointer = Expression3_infos;
			// Codes 0, 1 and 2 number the three expressions in declaration order.
			infosPointer[0] = 2;
			infosPointer[1] = (short)ExpReturnType.String;
			infosPointer[2] = 1;
			infosPointer[3] = (short)ExpParamType.String;
			infosPointer[4] = 0;
		}
	}
}
