/*
 * Declares the action callback signature and a builder entry that holds one.
 */
namespace FusionSharp
{
	public unsafe delegate short ActionCallback(LPRDATA* rdPtr, int param1, int param2);
}

namespace FusionSharp.Builder
{
	public unsafe class ActionInfo : ACEInfo
	{
		public ActionCallback Callback;
	}
}
