// The game's file checksum: a SHA-256 of a file's bytes appended to the file and verified when it is read back.
using System.IO;
using System.Security.Cryptography;

public static class FileValidation
{
	private const int CHECKSUM_LENGTH = 32;


	public static bool CalcAndAppendChecksum(string filename)
	{
		try
		{
			byte[] data = File.ReadAllBytes(filename);
			byte[] checksum = SHA256.HashData(data);

			using (FileStream fs = new FileStream(filename, FileMode.Append, FileAccess.Write))
			{
				fs.Write(checksum, 0, checksum.Length);
			}
		}
		catch
		{
			return false;
		}

		return true;
	}


	public static bool VerifyChecksum(string filename)
	{
		try
		{
			if (!File.Exists(filename))
				return false;

			byte[] data = File.ReadAllBytes(filename);
			if (data.Length < CHECKSUM_LENGTH)
				return false;

			int dataLength = data.Length - CHECKSUM_LENGTH;
			byte[] checksum = SHA256.HashData(new System.ReadOnlySpan<byte>(data, 0, dataLength));

			for (int i = 0; i < CHECKSUM_LENGTH; i++)
			{
				if (checksum[i] != data[dataLength + i])
					return false;
			}
		}
		catch
		{
			return false;
		}

		return true;
	}
}
