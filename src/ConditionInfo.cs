/*
 * Declares the int-returning condition callback and a builder entry that holds one.
 */
namespace FusionSharp
{
	public unsafe delegate int ConditionCallback(LPRDATA* rdPtr, int param1, int param2);
}

namespace FusionSharp.Builder
{
	public unsafe class ConditionInfo : ACEInfo
	{
		public ConditionCallback Callback;
	}
}
