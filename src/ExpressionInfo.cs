/*
 * Defines the expression parameter and return codes, and an expression entry whose Build writes
 * the same block layout as ACEInfo.Build. It takes its types from ExpParameters and stores
 * ReturnType in the flags slot instead of 32.
 */
using System;
using System.Runtime.InteropServices;

namespace FusionSharp
{
	public unsafe delegate nint ExpressionCallback(LPRDATA* rdPtr, int param1);

	public enum ExpParamType : short
	{
		Int = 1,
		Float = 2,
		String = 3,
		AltValue = 4,
		Flag = 5,
	}

	public enum ExpReturnType : short
	{
		Int = 0,
		String = 1,
		Double = 2,
	}
}

namespace FusionSharp.Builder
{
	public unsafe class ExpressionInfo : ACEInfo
	{
		public ExpressionCallback Callback;
		public ExpReturnType ReturnType;
		public ExpParamType[] ExpParameters;
		public override void Build()
		{
			// ExpParameters has no default array, so it must be assigned before Build; the
			// inherited Parameters array is not read here.
			int paramCount = ExpParameters.Length;
			int structSize = sizeof(infosEventsV2) + paramCount * (2 + 2);
			var res = (infosEventsV2*)Marshal.AllocHGlobal(structSize).ToPointer();
			EventInfo = res;
			short* pointer = (short*)res;
			res->code = (short)Code;
			res->flags = (short)ReturnType;
			res->nParams = (short)ExpParameters.Length;
			for (int i = 0; i < ExpParameters.Length; i++)
			{
				pointer[3 + i] = (short)ExpParameters[i];
				pointer[paramCount + 3 + i] = 0;
			}
		}
	}
}
