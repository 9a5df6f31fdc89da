// Stand-in for the Fusion runtime, which is 32-bit Windows and can't run here: with no arguments it
// lists the extension's ACEs as the editor would, and with "condition|action|expression CODE VALUE..."
// it runs one as the runtime does, handing out the VALUEs as its parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FusionSharp.Builder;

namespace FusionSharp
{
	public unsafe static class Program
	{
		static string[] values;
		static int next;

		public static int Main(string[] args)
		{
			var kinds = new Dictionary<string, IReadOnlyList<ACEInfo>>
			{
				["condition"] = Extension.Conditions,
				["action"] = Extension.Actions,
				["expression"] = Extension.Expressions,
			};
			if (args.Length == 0)
			{
				foreach (var kind in kinds)
				{
					foreach (var info in kind.Value)
					{
						Console.WriteLine(Describe(kind.Key, info));
					}
				}
				return 0;
			}
			var list = kinds.GetValueOrDefault(args[0]);
			if (list == null || args.Length < 2 || !int.TryParse(args[1], out int code) || code < 0 || code >= list.Count)
			{
				Console.WriteLine("No ACE has that kind and code: " + string.Join(" ", args[..Math.Min(2, args.Length)]));
				return 1;
			}
			values = args[2..];
			next = 0;
			int count = list[code].EventInfo->nParams;
			if (values.Length != count)
			{
				Console.WriteLine($"{args[0]} {code} takes {count} values, not {values.Length}");
				return 1;
			}

			kpxRunInfos infos;
			Extension.GetRunObjectInfos(&infos);
			LPRH runHeader = default;
			runHeader.rh4.rh4KpxFunctions[17].fPtr = (delegate* unmanaged[Stdcall]<headerObject*, nuint, nint, nint>)&GetParameter;
			runHeader.rh4.rh4KpxFunctions[4].fPtr = (delegate* unmanaged[Stdcall]<headerObject*, nuint, nint, nint>)&GetFirstExpressionParameter;
			runHeader.rh4.rh4KpxFunctions[5].fPtr = (delegate* unmanaged[Stdcall]<headerObject*, nuint, nint, nint>)&GetNextExpressionParameter;
			LPRDATA rdata = default;
			rdata.rHo.hoAdRunHeader = &runHeader;

			if (args[0] == "condition")
			{
				var routine = (delegate* unmanaged[Stdcall]<LPRDATA*, int, int, int>)((nint*)infos.conditions)[code];
				Console.WriteLine(routine(&rdata, 0, 0) != 0 ? "true" : "false");
			}
			else if (args[0] == "action")
			{
				var routine = (delegate* unmanaged[Stdcall]<LPRDATA*, int, int, short>)((nint*)infos.actions)[code];
				routine(&rdata, 0, 0);
			}
			else
			{
				var routine = (delegate* unmanaged[Stdcall]<LPRDATA*, int, nint>)((nint*)infos.expressions)[code];
				nint result = routine(&rdata, 0);
				if ((rdata.rHo.hoFlags & 0x8000) != 0)
				{
					Console.WriteLine(Marshal.PtrToStringAnsi(result));
				}
				else if ((rdata.rHo.hoFlags & 0x4000) != 0)
				{
					Console.WriteLine(BitConverter.Int32BitsToSingle((int)result).ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					Console.WriteLine((int)result);
				}
			}
			return 0;
		}

		/// <summary>
		/// One line of the editor's list, with the types read from the ACE's event table.
		/// </summary>
		static string Describe(string kind, ACEInfo info)
		{
			short* table = (short*)info.EventInfo;
			var types = new List<string>();
			for (int i = 0; i < info.EventInfo->nParams; i++)
			{
				types.Add(kind == "expression" ? ((ExpParamType)table[3 + i]).ToString() : ((ParamType)table[3 + i]).ToString());
			}
			string line = $"{kind} {info.Code}: {info.MenuName} | {info.EditorName} | ({string.Join(", ", types)})";
			return kind == "expression" ? line + " -> " + (ExpReturnType)info.EventInfo->flags : line;
		}

		/// <summary>
		/// The next VALUE as the type that the call asks for: 0 an int, 1 a string, 2 a float.
		/// </summary>
		static nint NextValue(nuint type)
		{
			string value = values[next++];
			if (type == 1)
			{
				return Marshal.StringToHGlobalAnsi(value);
			}
			if (type == 2)
			{
				return BitConverter.SingleToInt32Bits(float.Parse(value, CultureInfo.InvariantCulture));
			}
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Routine 17: the next parameter of an action or condition, where 0xFFFFFFFF asks for a string.
		/// </summary>
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		static nint GetParameter(headerObject* ho, nuint wParam, nint lParam)
		{
			return NextValue(wParam == 0xFFFFFFFF ? 1 : wParam);
		}

		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		static nint GetFirstExpressionParameter(headerObject* ho, nuint wParam, nint lParam)
		{
			next = 0;
			return NextValue(wParam);
		}

		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		static nint GetNextExpressionParameter(headerObject* ho, nuint wParam, nint lParam)
		{
			return NextValue(wParam);
		}
	}
}
