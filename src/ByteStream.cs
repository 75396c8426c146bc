using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads a message body field by field: numbers are 4-byte little-endian, a string is its UTF-8
/// byte count (uint) and then the bytes, as ByteWriteStream writes them.
/// </summary>
public class ByteReadStream
{
	[ThreadStatic]
	private static ByteReadStream msInstance;
	public static ByteReadStream Instance
	{
		get { return msInstance ?? (msInstance = new ByteReadStream()); }
	}

	private byte[] mData;
	private int mPos;

	public void SetReadData(byte[] data)
	{
		mData = data;
		mPos = 0;
	}

	public void Read(out uint value)
	{
		value = BitConverter.ToUInt32(mData, mPos);
		mPos += 4;
	}

	public void Read(out int value)
	{
		value = BitConverter.ToInt32(mData, mPos);
		mPos += 4;
	}

	public void Read(out string value)
	{
		uint len;
		Read(out len);
		value = Encoding.UTF8.GetString(mData, mPos, (int)len);
		mPos += (int)len;
	}
}

/// <summary>
/// Writes a message body field by field; PitchData hands over what was written since the last
/// pitch and starts the next message.
/// </summary>
public class ByteWriteStream
{
	[ThreadStatic]
	private static ByteWriteStream msInstance;
	public static ByteWriteStream Instance
	{
		get { return msInstance ?? (msInstance = new ByteWriteStream()); }
	}

	private MemoryStream mData = new MemoryStream();

	public void Write(uint value)
	{
		mData.Write(BitConverter.GetBytes(value), 0, 4);
	}

	public void Write(int value)
	{
		mData.Write(BitConverter.GetBytes(value), 0, 4);
	}

	public void Write(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
		Write((uint)bytes.Length);
		mData.Write(bytes, 0, bytes.Length);
	}

	public byte[] PitchData()
	{
		byte[] data = mData.ToArray();
		mData.SetLength(0);
		return data;
	}
}
