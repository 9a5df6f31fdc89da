/*
 * Lists the parameter type codes written into event info blocks, and a three-short layout for
 * object parameters.
 */
using System;

namespace FusionSharp
{
	/// <summary>
	/// The values are raw runtime codes, not a dense range: 8, 20, 30 and 34 have no member, so
	/// casting one of those numbers yields an unnamed value.
	/// </summary>
	public enum ParamType : short
	{
		Object = 1,
		Time = 2,
		Border = 3,
		Direction = 4,
		Integer = 5,
		Sample = 6,
		Music = 7,
		Create = 9,
		Animation = 10,
		Nop = 11,
		Player = 12,
		Every = 13,
		Key = 14,
		Speed = 15,
		Position = 16,
		JoyDirection = 17,
		Shoot = 18,
		Zone = 19,
		SysCreate = 21,
		Expression = 22,
		Comparsion = 23,
		Color = 24,
		Buffer4 = 25,
		Frame = 26,
		SampleLoops = 27,
		MusicLoops = 28,
		NewDirection = 29,
		TextNumber = 31,
		ClickDefinition = 32,
		Program = 33,
		ConditionSample = 35,
		ConditionMusic = 36,
		Remark = 37,
		Group = 38,
		GroupPointer = 39,
		Filename = 40,
		String = 41,
		CompareTime = 42,
		PasteSprite = 43,
		VirtualMouseKey = 44,
		ExpString = 45,
		CmpString = 46,
		InkEffect = 47,
		Menu = 48,
	}

	public unsafe struct ParamObject
	{
		public short ObjectInfo;
		public short InstanceHandle;
		public short ObjectType;
	}
}
