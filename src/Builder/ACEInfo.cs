/*
 * Holds one event entry's code, names and parameter types. Build turns them into an unmanaged
 * block and points EventInfo at it, so EventInfo is only set once Build has run.
 */
using System.Runtime.InteropServices;

namespace FusionSharp.Builder
{
	public unsafe class ACEInfo
	{
		public int Code;
		public string MenuName;
		public string _editorName;
		public string EditorName
		{
			// A null or empty editor name falls back to MenuName.
			get { return string.IsNullOrEmpty(_editorName) ? MenuName : _editorName; }
			set { _editorName = value; }
		}
		/// <summary>
		/// Parameters for the action/condition
		/// </summary>
		public ParamType[] Parameters = new ParamType[0];
		
		public infosEventsV2* EventInfo;

		/// <summary>
		/// Inits pointer so it makes infos.
		/// </summary>
		public virtual void Build()
		{
			int paramCount = Parameters.Length;
			// The block is three header shorts, then one type and one zero per parameter; two
			// parameters give 6 + 8 = 14 bytes.
			int structSize = sizeof(infosEventsV2) + paramCount * (2 + 2);
			var res = (infosEventsV2*)Marshal.AllocHGlobal(structSize).ToPointer();
			EventInfo = res;
			short* pointer = (short*)res;
			res->code = (short)Code;
			res->flags = 32;
			res->nParams = (short)Parameters.Length;
			for (int i = 0; i < Parameters.Length; i++)
			{
				pointer[3 + i] = (short)Parameters[i];
				pointer[paramCount + 3 + i] = 0;
			}
		}
	}
}
