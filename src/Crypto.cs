/*
 * Static helpers that hash text with SHA-512 and join values into one comma-separated string.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class Crypto  {
	
	public Crypto ()
	{}

	/// <summary>
	/// Hashes the UTF-8 bytes and returns the 64-byte digest as 128 uppercase hex characters, since
	/// BitConverter emits pairs like AB-CD and the dashes are stripped.
	/// </summary>
	public static string CalcHashRequest(string strTextToHash)
	{
		System.Security.Cryptography.SHA512 sha512Hash;
		sha512Hash = System.Security.Cryptography.SHA512.Create();
		sha512Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strTextToHash));
		return System.BitConverter.ToString(sha512Hash.Hash).Replace("-", string.Empty);
	}
	
	/// <summary>
	/// Joins each value's ToString with commas and no trailing comma: (1, "a", true) gives
	/// 1,a,True.
	/// </summary>
	public static string CreateParamString(params object[] paramValues)
	{
		string strResult = string.Empty;
		
		for(int i = 0; i < paramValues.Length;++i)
		{
			strResult += paramValues[i].ToString();
			if(( (i + 1 ) < paramValues.Length))
			{
				strResult += ",";
			}
		}
		return strResult;
	}
}
