/*
 * Fills the three ACE lists by reflection the first time Extension is touched, and hands the
 * runtime tables of native routine addresses built from those lists. For each public static method
 * carrying an ACEAttribute, the loader finds a public companion named with a "_wrapper" suffix,
 * turns it into the callback delegate, maps the remaining parameter types and the return type to
 * the runtime's enums, and appends a built record whose code is its list position.
 * GetRunObjectInfos only reads the lists, so the static constructor has always run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using FusionSharp.Builder;

namespace FusionSharp
{
	/// <summary>
	/// The extension's entry class: it loads every attributed ACE of this assembly once, and the
	/// runtime gets their routines from it. The lists are indexed by code.
	/// </summary>
	public unsafe static class Extension
	{
		public static List<ConditionInfo> Conditions = new List<ConditionInfo>();
		public static List<ActionInfo> Actions = new List<ActionInfo>();
		public static List<ExpressionInfo> Expressions = new List<ExpressionInfo>();

		static Extension()
		{
			foreach (var type in typeof(Extension).Assembly.GetTypes())
			{
				// Sorting by metadata token gives a fixed order within each type, so codes are
				// stable from run to run; the tests expect Condition before Condition1.
				foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Static).OrderBy(m => m.MetadataToken))
				{
					var attribute = method.GetCustomAttribute<ACEAttribute>();
					if (attribute == null)
					{
						continue;
					}
					// A missing wrapper leaves this null and the CreateDelegate call below throws,
					// which fails Extension's type initialization.
					var wrapper = type.GetMethod(method.Name + "_wrapper");
					// The first parameter is left out; only the rest become ACE parameters, so a
					// method taking (x, string, float) gives two parameter types.
					var parameters = method.GetParameters().Skip(1).Select(p => p.ParameterType).ToArray();
					if (attribute is ConditionAttribute)
					{
						Add(Conditions, new ConditionInfo { Callback = wrapper.CreateDelegate<ConditionCallback>(), Parameters = parameters.Select(ToParamType).ToArray() }, attribute);
					}
					else if (attribute is ActionAttribute)
					{
						Add(Actions, new ActionInfo { Callback = wrapper.CreateDelegate<ActionCallback>(), Parameters = parameters.Select(ToParamType).ToArray() }, attribute);
					}
					else
					{
						// Return types map as string to String, float to Double, and anything else
						// to Int.
						Add(Expressions, new ExpressionInfo
						{
							Callback = wrapper.CreateDelegate<ExpressionCallback>(),
							ExpParameters = parameters.Select(ToExpParamType).ToArray(),
							ReturnType = method.ReturnType == typeof(string) ? ExpReturnType.String : method.ReturnType == typeof(float) ? ExpReturnType.Double : ExpReturnType.Int,
						}, attribute);
					}
				}
			}
		}

		static void Add<T>(List<T> list, T info, ACEAttribute attribute) where T : ACEInfo
		{
			// The code is the count before adding, so it always equals the record's index in its
			// list; the first condition gets 0.
			info.Code = list.Count;
			info.MenuName = attribute.MenuName;
			info.EditorName = attribute.EditorName;
			// Build runs before the record is published, so every record in a list already has its
			// event table.
			info.Build();
			list.Add(info);
		}

		static ParamType ToParamType(Type type)
		{
			// Only string maps to ExpString; int, float and every other type map to Expression.
			return type == typeof(string) ? ParamType.ExpString : ParamType.Expression;
		}

		static ExpParamType ToExpParamType(Type type)
		{
			return type == typeof(string) ? ExpParamType.String : type == typeof(float) ? ExpParamType.Float : ExpParamType.Int;
		}

		/// <summary>
		/// Called by the runtime to get the routines, each table indexed by code.
		/// </summary>
		public static void GetRunObjectInfos(kpxRunInfos* infoPtr)
		{
			// Each call allocates three new tables; the delegates stay owned by the lists.
			infoPtr->conditions = RoutineTable(Conditions.Select(info => info.Callback));
			infoPtr->actions = RoutineTable(Actions.Select(info => info.Callback));
			infoPtr->expressions = RoutineTable(Expressions.Select(info => info.Callback));
			// Counts are narrowed to short, so a list of more than 32767 ACEs would not fit.
			infoPtr->numOfConditions = (short)Conditions.Count;
			infoPtr->numOfActions = (short)Actions.Count;
			infoPtr->numOfExpressions = (short)Expressions.Count;
		}

		/// <summary>
		/// Pointer-sized native addresses in unmanaged memory; the lists keep the delegates alive.
		/// </summary>
		static int* RoutineTable(IEnumerable<Delegate> callbacks)
		{
			var addresses = callbacks.Select(callback => Marshal.GetFunctionPointerForDelegate(callback)).ToArray();
			var table = (nint*)Marshal.AllocHGlobal(addresses.Length * sizeof(nint));
			for (int i = 0; i < addresses.Length; i++)
			{
				table[i] = addresses[i];
			}
			// The entries are nint wide, so readers must index the table as nint*, as Program.Main
			// does, not as int*.
			return (int*)table;
		}
	}
}
