using System;
using System.Runtime.InteropServices;

namespace FusionSharp
{
	/// <summary>
	/// The runtime calls that the wrappers make, through the routine table in rh4KpxFunctions.
	/// </summary>
	public unsafe static class SDK
	{
		const int GetParameter = 17;
		const int GetFirstExpressionParameter = 4;
		const int GetNextExpressionParameter = 5;
		const nuint IntType = 0;
		const nuint ExpressionStringType = 1;
		const nuint FloatType = 2;
		const nuint ParameterStringType = 0xFFFFFFFF;

		static nint CallRunFunction(LPRDATA* rdPtr, int function, nuint wParam, nint lParam)
		{
			var routine = (delegate* unmanaged[Stdcall]<headerObject*, nuint, nint, nint>)rdPtr->rHo.hoAdRunHeader->rh4.rh4KpxFunctions[function].fPtr;
			return routine(&rdPtr->rHo, wParam, lParam);
		}

		/// <summary>
		/// Unmanaged memory that nothing frees.
		/// </summary>
		public static short* AllocBytes(int count)
		{
			return (short*)Marshal.AllocHGlobal(count);
		}

		public static string CNC_GetStringParameter(LPRDATA* rdPtr)
		{
			return Marshal.PtrToStringAnsi(CallRunFunction(rdPtr, GetParameter, ParameterStringType, 0));
		}

		public static int CNC_GetIntParameter(LPRDATA* rdPtr)
		{
			return (int)CallRunFunction(rdPtr, GetParameter, IntType, 0);
		}

		public static float CNC_GetFloatParameter(LPRDATA* rdPtr)
		{
			return BitConverter.Int32BitsToSingle((int)CallRunFunction(rdPtr, GetParameter, FloatType, 0));
		}

		public static float CNC_GetFirstExpressionParameterFloat(LPRDATA* rdPtr, int param)
		{
			return BitConverter.Int32BitsToSingle((int)CallRunFunction(rdPtr, GetFirstExpressionParameter, FloatType, param));
		}

		public static float CNC_GetNextExpressionParameterFloat(LPRDATA* rdPtr, int param)
		{
			return BitConverter.Int32BitsToSingle((int)CallRunFunction(rdPtr, GetNextExpressionParameter, FloatType, param));
		}

		public static string CNC_GetFirstExpressionParameterString(LPRDATA* rdPtr, int param)
		{
			return Marshal.PtrToStringAnsi(CallRunFunction(rdPtr, GetFirstExpressionParameter, ExpressionStringType, param));
		}

		public static string CNC_GetNextExpressionParameterString(LPRDATA* rdPtr, int param)
		{
			return Marshal.PtrToStringAnsi(CallRunFunction(rdPtr, GetNextExpressionParameter, ExpressionStringType, param));
		}

		/// <summary>
		/// Tells the runtime that the expression returns a float.
		/// </summary>
		public static void ReturnFloat(LPRDATA* rdPtr)
		{
			rdPtr->rHo.hoFlags |= 0x4000;
		}

		/// <summary>
		/// Tells the runtime that the expression returns a string.
		/// </summary>
		public static void ReturnString(LPRDATA* rdPtr)
		{
			rdPtr->rHo.hoFlags |= 0x8000;
		}

		/// <summary>
		/// Reinterprets the float's bits; it does not convert the value.
		/// </summary>
		public static int ToInt(float value)
		{
			return BitConverter.SingleToInt32Bits(value);
		}

		/// <summary>
		/// An unmanaged ANSI copy of the string, which the runtime copies in turn.
		/// </summary>
		public static nint GetStringPtr(string value)
		{
			return Marshal.StringToHGlobalAnsi(value);
		}
	}
}
