/*
 * Encrypts and decrypts with Rijndael using the key and vector fields, either as raw bytes or as
 * strings that go from UTF-8 to bytes to Base64 and back. Each call builds its own
 * RijndaelManaged, so one instance can serve repeated calls. Decrypt only reverses output that
 * Encrypt made with the same key and vector.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class SimpleAES
{
	// Change these keys
	private byte[] key = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
	
	private byte[] vector = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
	
	private UTF8Encoding encoder;

	public SimpleAES()
	{
		encoder = new UTF8Encoding();
	}

	public string Encrypt(string unencrypted)
	{
		return Convert.ToBase64String(Encrypt(encoder.GetBytes(unencrypted)));
	}

	public string Decrypt(string encrypted)
	{
		return encoder.GetString(Decrypt(Convert.FromBase64String(encrypted)));
	}
	
	public byte[] Encrypt(byte[] buffer)
	{
		byte[] encrypted;
		
		using (RijndaelManaged myRijndael = new RijndaelManaged())
		{
			// The 32-byte key selects a 256-bit key. RijndaelManaged defaults to CBC with PKCS7
			// padding, so output grows to a whole 16-byte block.
			myRijndael.Key = key;
			myRijndael.IV = vector;
			// Create a encrytor to perform the stream transform.
			ICryptoTransform encryptor = myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV);
			
			using (MemoryStream msEncrypt = new MemoryStream())
			{
				using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
				{
					using (BinaryWriter swEncrypt = new BinaryWriter(csEncrypt))
						{
							//Write all data to the stream.
							swEncrypt.Write(buffer);
						}
						// This runs after the writer is disposed, which closes the CryptoStream
						// and flushes the final padded block; reading before that would lose the
						// block.
						encrypted = msEncrypt.ToArray();
				}
			}
		}
		
		return encrypted;
	}

	public byte[] Decrypt(byte[] buffer)
	{
		byte[] original;
		
		using (RijndaelManaged myRijndael = new RijndaelManaged())
		{
			myRijndael.Key = key;
			myRijndael.IV = vector;
			// Create a decryptor to perform the stream transform.
			ICryptoTransform decryptor = myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV);
			
			using(MemoryStream msDecrypt = new MemoryStream(buffer))
			{
				using(CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
				{
					using (BinaryReader srDecrypt = new BinaryReader(csDecrypt))
					{
					
						//Read the decrypted bytes from the decrypting stream.
						original = srDecrypt.ReadBytes(buffer.Length);
					}
				}
			}
		}
		
		return original;
	}
}
