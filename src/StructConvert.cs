/*
 * Marshals a struct into unmanaged memory and copies that block to bytes, or the reverse, freeing
 * the memory in every case.
 */
using System;
using System.Runtime.InteropServices;

namespace NetWork
{
	/// <summary>
	/// Copies a fixed-layout message struct to and from its bytes (the struct's marshalled layout).
	/// </summary>
	public static class StructConvert
	{
		public static byte[] StructToBytes(this object structObj, out int size)
		{
			size = Marshal.SizeOf(structObj);
			byte[] bytes = new byte[size];
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.StructureToPtr(structObj, buffer, false);
				Marshal.Copy(buffer, bytes, 0, size);
				// Frees any unmanaged memory that StructureToPtr allocated for the struct's
				// fields.
				Marshal.DestroyStructure(buffer, structObj.GetType());
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
			return bytes;
		}

		public static object ByteToStruct(byte[] bytes, Type type)
		{
			int size = Marshal.SizeOf(type);
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				byte[] data = new byte[size];
				// Input shorter than the struct is zero-padded; longer input is cut off.
				Array.Copy(bytes, data, Math.Min(size, bytes.Length));
				Marshal.Copy(data, 0, buffer, size);
				return Marshal.PtrToStructure(buffer, type);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}
	}
}
