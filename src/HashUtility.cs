/*
 * Computes MD5 digests of a file's contents or of a byte array and returns them as lowercase
 * hexadecimal strings. Both overloads reset one shared static MD5 object before hashing and pass
 * the digest to ToHex.
 */
using System.IO;
using System.Security.Cryptography;

public static class HashUtility {
	private static MD5 md5 = new MD5CryptoServiceProvider();

	public static string MD5(string path) {
		md5.Initialize();
		using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
			byte[] hash = md5.ComputeHash(fs);
			return ToHex(hash);
		}
	}

	public static string MD5(byte[] bytes) {
		md5.Initialize();
		byte[] hash = md5.ComputeHash(bytes);
		return ToHex(hash);
	}

	public static string ToHex(this byte[] bytes) {
		char[] c = new char[bytes.Length * 2];
		byte b;
		// Writes two characters per byte, high nibble first; 0xAB becomes "ab".
		for (int i = 0, j = 0; i < bytes.Length; i++, j++) {
			b = ((byte) (bytes[i] >> 4));
			c[j] = (char) (b > 9 ? b + 0x37 + 0x20 : b + 0x30);
			b = ((byte) (bytes[i] & 0xF));
			c[++j] = (char) (b > 9 ? b + 0x37 + 0x20 : b + 0x30);
		}
		return new string(c);
	}
}
