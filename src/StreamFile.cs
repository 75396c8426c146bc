/*
 * Reads and writes values with BinaryReader and BinaryWriter, so strings are length-prefixed and
 * every read must match the type of the write at that position. Open starts a writer for "w" and a
 * reader for any other mode. Close flushes a writer before closing.
 */
using System.IO;

/// <summary>
/// A settings file under the root path: values are read back in the order and types they were
/// written. Open with "w" starts the file afresh.
/// </summary>
public class StreamFile
{
	private static string msRootPath = string.Empty;

	private FileStream mStream;
	private BinaryReader mReader;
	private BinaryWriter mWriter;

	public static void SetRootPath(string path)
	{
		// Names are appended with no separator, so the path should end with one.
		msRootPath = path;
		Directory.CreateDirectory(path);
	}

	public bool HasFile(string name)
	{
		return File.Exists(msRootPath + name);
	}

	public void CreateFile(string name)
	{
		File.Create(msRootPath + name).Close();
	}

	public void Open(string name, string mode)
	{
		if (mode == "w")
		{
			mStream = new FileStream(msRootPath + name, FileMode.Create, FileAccess.Write);
			mWriter = new BinaryWriter(mStream);
		}
		else
		{
			// FileMode.Open throws when the file is missing; HasFile and CreateFile can check for
			// it or make it first.
			mStream = new FileStream(msRootPath + name, FileMode.Open, FileAccess.Read);
			mReader = new BinaryReader(mStream);
		}
	}

	public void Close()
	{
		if (mWriter != null) mWriter.Flush();
		mStream.Close();
		mReader = null;
		mWriter = null;
	}

	public void Read(out uint value) { value = mReader.ReadUInt32(); }
	public void Read(out int value) { value = mReader.ReadInt32(); }
	public void Read(out bool value) { value = mReader.ReadBoolean(); }
	public void Read(out string value) { value = mReader.ReadString(); }

	public void Write(uint value) { mWriter.Write(value); }
	public void Write(int value) { mWriter.Write(value); }
	public void Write(bool value) { mWriter.Write(value); }
	/// <summary>
	/// Null is stored as an empty string, so it reads back as "".
	/// </summary>
	public void Write(string value) { mWriter.Write(value ?? string.Empty); }
}
