/*
 * Builds and checks license keys. CreateLicense loads a stored key through LoadRegistryLicense and
 * may stamp it with the machine id from GetAgentId. It then packs that key, the product name, a
 * flag byte and either a verified key-file entry or a list of application file names into a padded
 * buffer, runs it through the shared cipher and Base64-encodes it. ValidateLicense reads either
 * that full form or the short stored form, checks its fields, and in both forms ends by testing a
 * date value at payload offset 40. The cipher and machine id are built on first use and cached in
 * static fields, and subclasses change keys, paths and format choices through the virtual getters.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using Devart.Cryptography;

namespace Devart.Common
{
	// Licensing
	internal class LicenseManager2
	{
		/// <summary>
		/// Eight-byte machine id cached by GetAgentId; it stays null while no registry source is
		/// found, so GetAgentId retries on the next call.
		/// </summary>
		private static byte[] agentId;
		/// <summary>
		/// Set by GetAgentId: 4 in a 64-bit process, plus k+1 for the registry key that gave the
		/// id, or 3 ORed in for the fallback. CreateLicense writes it to byte 27 and
		/// ValidateLicense compares it with byte 18.
		/// </summary>
		private static byte agentIdFlags;
		/// <summary>
		/// Lazily created by GetInstance.
		/// </summary>
		protected static LicenseManager2 Instance;
		/// <summary>
		/// Static and built once by GetCipher, so the first instance to call GetCipher fixes the
		/// key for every instance.
		/// </summary>
		private static BlockCipher cipher;

		/// <summary>
		/// Starts true so CreateLicense looks for the key file; it turns false only when
		/// ReadLicenseFile returns 0 with no entry, that is when the path is empty or the key file
		/// is absent.
		/// </summary>
		private bool licenseDataPresent = true;

		public LicenseManager2()
		{
		}

		protected static Encoding GetDefaultEncoding()
		{
			return Encoding.Default;
		}
		/// <summary>
		/// Key bytes handed to the shared cipher by GetCipher; subclasses override it.
		/// </summary>
		protected virtual byte[] GetCipherKey()
		{
			// Placeholder for the cipher key.
			return new byte[33];
		}
		/// <summary>
		/// The first eight payload bytes of any license must equal these, as checked in
		/// ValidateLicense.
		/// </summary>
		protected virtual byte[] GetHeaderMagic()
		{
			return new byte[] { 232, 43, 85, 244, 200, 43, 77, 240 };
		}
		/// <summary>
		/// Encrypted subkey name under HKEY_CLASSES_ROOT, turned into text by
		/// CryptoHelper.DecryptString in LoadRegistryLicense.
		/// </summary>
		protected virtual byte[] GetRegistryPath()
		{
			return new byte[] { 66, 224, 234, 17, 11, 135, 114, 84, 127, 108, 100, 60, 7, 134, 204, 118, 177, 103, 151, 76, 79, 206, 192, 220, 18, 226, 70, 39, 28, 246, 209, 20, 62, 38, 84, 213, 9, 39, 83, 239 };
		}
		/// <summary>
		/// Reference bytes for VerifyEntry; after the cipher, their length-prefixed contents must
		/// appear inside each accepted entry.
		/// </summary>
		protected virtual byte[] GetVerifyKey()
		{
			// Placeholder for the verification key.
			return new byte[16];
		}
		internal virtual string GetExtraInfo(int kind, string value)
		{
			return "";
		}
		/// <summary>
		/// Opens the license file in the directory of path and keeps the trimmed file-name part of
		/// each nonblank line, so a line "C:\apps\Tool.exe " yields "Tool.exe". Returns null when
		/// path is empty or the file is absent.
		/// </summary>
		internal string[] ReadFileNames(string path)
		{
			if (path == null || path == "")
				return null;
			string fileName = Path.Combine(Path.GetDirectoryName(path), GetLicenseFileName());
			if (!File.Exists(fileName))
				return null;

			StreamReader r = null;
			ArrayList files = new ArrayList();
			try
			{
				r = new StreamReader(fileName, Encoding.ASCII, true, 512);
				string s;
				while ((s = r.ReadLine()) != null)
				{
					s = Path.GetFileName(s).Trim();
					if (s != "")
						files.Add(s);
				}
			}
			finally
			{
				r.Close();
			}
			return (string[])files.ToArray(typeof(string));
		}
		/// <summary>
		/// Returns 0 with entry null when path is empty or the key file is missing, 0 with entry
		/// set to the first Base64 line that VerifyEntry accepts, and 2 when the file exists but no
		/// line passes. A line that is not Base64 makes FromBase64String throw out of this method.
		/// </summary>
		protected int ReadLicenseFile(string path, out byte[] entry)
		{
			entry = null;
			if (path == null || path == "")
				return 0;
			string fileName = Path.Combine(Path.GetDirectoryName(path), GetKeyFileName());
			if (!File.Exists(fileName))
				return 0;

			StreamReader r = null;
			string line = null;
			try
			{
				r = new StreamReader(fileName, Encoding.ASCII, true, 512);
				while ((line = r.ReadLine()) != null)
				{
					byte[] bts = Convert.FromBase64String(line);
					if (VerifyEntry(bts))
					{
						entry = bts;
						break;
					}
				}
			}
			finally
			{
				r.Close();
			}
			if (entry == null)
				return 2;
			return 0;
		}
		/// <summary>
		/// Runs the reference bytes and data separately through the cipher's b method. Each result
		/// starts with a two-byte little-endian length. In the data result, the next four bytes
		/// form a value that is subtracted from every later byte, and the reference contents must
		/// then match the bytes that follow.
		/// </summary>
		private bool VerifyEntry(byte[] data)
		{
			int pos = 0;

			BlockCipher key = this.GetCipher();

			byte[] b = this.GetVerifyKey();
			// Data must be strictly longer than the reference bytes.
			if (data == null || data.Length <= b.Length)
				return false;

			byte[] b0 = new byte[b.Length];
			byte[] b1 = new byte[data.Length];

			key.b(b, 0, b0.Length, b0, 0, new byte[8]);
			key.b(data, 0, b1.Length, b1, 0, new byte[8]);

			// Little-endian: b0[0]=5 and b0[1]=0 give len0 = 5.
			int len0 = b0[1] << 8 | b0[0];
			int len1 = b1[1] << 8 | b1[0];

			// Each stated length must fit inside its own buffer after the two length bytes, and
			// the reference must not be longer than the entry.
			if (len0 > b0.Length - 2 || len1 > b1.Length - 2 || len0 > len1)
				return false;

			pos = 2;
			// Bytes 2..5 little-endian; for example 1,0,0,0 gives 1, so a byte 10 becomes 9, and
			// subtraction wraps under the default unchecked context: (byte)(3 - 5) is 254.
			int decrement = b1[pos + 3] << 24 | b1[pos + 2] << 16 | b1[pos + 1] << 8 | b1[pos];
			pos += 4;
			for (int i = pos; i < b1.Length; i++)
			{
				byte val = (byte)(b1[i] - decrement);
				b1[i] = val;
			}

			for (int i = 0; i < len0; i++)
			{
				if (b0[i + 2] != b1[pos + i])
					return false;
			}

			return true;
		}
		/// <summary>
		/// Get license key.
		/// </summary>
		/// <param name="productName">Product name.</param>
		/// <param name="appPath">Application path.</param>
		/// <param name="licenseKey">Base64 string of the license key</param>
		/// <param name="error">Error description string, if license validation fails</param>
		/// <returns></returns>
		public int CreateLicense(string productName, string appPath, out string licenseKey, out string error)
		{
			// Writes the full form that ValidateLicense reads with isFullKey true, and returns the
			// registry status unless a later check replaces a success.
			error = null;
			MemoryStream stm = new MemoryStream();
			licenseKey = null;
			byte[] rawdata = null;
			int licStatus = LoadRegistryLicense(out licenseKey, out error);
			try
			{
				// A null licenseKey makes FromBase64String throw, and the catch leaves rawdata
				// null.
				rawdata = Convert.FromBase64String(licenseKey);
			}
			catch // can not decode base64 licence file
			{
			}

			// A success status with no decodable key is turned into status 2 with error "10".
			if (rawdata == null && licStatus == 0)
			{
				error = "10";
				licStatus = 2;
			}

			int contentTypeLength;
			if (rawdata == null)
				contentTypeLength = 0;
			else
			{
				// When the stored key failed its check, its decoded bytes 19..26 are overwritten
				// with the machine id and byte 27 with agentIdFlags, or 0xFF when there is no id,
				// before the result goes back through the cipher's a method.
				if (licStatus != 0)
				{
					byte[] p = new byte[rawdata.Length];
					this.GetCipher().b(rawdata, 0, rawdata.Length, p, 0, new byte[8]);
					byte[] agentID = GetAgentId();
					if (agentID != null)
					{
						for (int i = 0; i < 8; i++)
							p[19 + i] = agentID[i];
						p[27] = agentIdFlags;
					}
					else
						p[27] = 0xFF;
					rawdata = new byte[p.Length];
					this.GetCipher().a(p, 0, p.Length, rawdata, 0, new byte[8]);
				}
				contentTypeLength = rawdata.Length;
			}

			// Bytes 0 and 1 hold the final size, filled in further down. Byte 2 is format version
			// 2: ValidateLicense rejects 0 and reads the application list only for 2 or above.
			stm.WriteByte(0);
			stm.WriteByte(0);
			stm.WriteByte(2);

			// Little-endian payload length in bytes 3 and 4, which ValidateLicense reads as
			// plainLength and requires to be at least 48.
			stm.WriteByte((byte)(contentTypeLength));
			stm.WriteByte((byte)(contentTypeLength >> 8));
			if (rawdata != null)
				stm.Write(rawdata, 0, contentTypeLength);

			// The product name fills a fixed 256-byte field, at most 255 bytes and then zeros.
			// "Tool" gives 4 bytes and 252 zeros, so the flag byte always sits at 5 + payload
			// length + 256.
			byte[] section = System.Text.Encoding.Default.GetBytes(productName);
			int length = section.Length;
			if (length > 255)
				length = 255;
			stm.Write(section, 0, length);

			for (int i = 0; i < 256 - length; i++)
				stm.WriteByte((byte)(0));

			byte[] reserved = null;

			if (IsLicenseDataPresent())
			{
				int reservedLength = ReadLicenseFile(appPath, out reserved);
				licenseDataPresent = (reserved != null || reservedLength != 0);
				// A key-file failure replaces a success status and sets error "13".
				if (reservedLength != 0 && licStatus == 0)
				{
					licStatus = reservedLength;
					error = "13";
				}
			}

			// Bits 1 and 4 are always set, and 2 only with legacy flags. Bit 8 marks a status
			// other than 0 or 3. ValidateLicense reads bit 2 as beta, 4 as tutorial, 8 as result
			// 9, 16 as skipping the application checks, and 32 as a reserved entry.
			byte b = (5);
			if (UsesLegacyFlags())
				b |= (3);
			switch (licStatus)
			{
				case 0:
				case 3:
					break;
				default:
					b |= (8);
					break;
			}

			if (!UsesEntryList() || IsLicenseDataPresent())
				b |= (16);

			if (IsLicenseDataPresent())
				b |= (32);
			stm.WriteByte(b);
			// Reserved block right after the flag byte: a two-byte little-endian length and then
			// the entry, where ValidateLicense reads it at flags + 1.
			if (IsLicenseDataPresent() && reserved != null)
			{
				stm.WriteByte((byte)(reserved.Length));
				stm.WriteByte((byte)(reserved.Length >> 8));
				stm.Write(reserved, 0, reserved.Length);
			}
			// Application list: a count byte and then each name followed by a zero byte, matching
			// the loop in ValidateLicense.
			if (UsesEntryList() && !IsLicenseDataPresent())
			{
				string[] appList = ReadFileNames(appPath);
				int appCount;
				if (appList == null)
					appCount = 0;
				else
					appCount = appList.Length;

				stm.WriteByte((byte)(appCount));

				for (int i = 0; i < appCount; i++)
				{
					section = System.Text.Encoding.Default.GetBytes(appList[i]);
					stm.Write(section, 0, section.Length);
					stm.WriteByte((byte)(0));
				}
			}
			// Pads so that the length including the two check bytes is a multiple of 8: a stream
			// of 300 bytes gives (301 / 8 + 1) * 8 = 304, so two zeros are added before the check
			// bytes.
			int writesize = ((int)stm.Length + 2 - 1) / 8 + 1;
			writesize = writesize * 8;
			while ((stm.Length + 2) < writesize)
				stm.WriteByte((byte)(0));
			// Read back by ValidateLicense as the little-endian value 169 * 256 + 83 = 43347.
			stm.WriteByte((byte)(83));
			stm.WriteByte((byte)(169));

			byte[] buf = new byte[stm.Length];
			stm.Seek(0, SeekOrigin.Begin);
			stm.Read(buf, 0, buf.Length);

			// The size in bytes 0 and 1 equals the whole buffer length.
			buf[0] = (byte)(writesize);
			buf[1] = (byte)(writesize >> 8);

			BlockCipher key = this.GetCipher();
			byte[] output = new byte[buf.Length];
			key.a(buf, 0, buf.Length, output, 0, new byte[8]);
			licenseKey = Convert.ToBase64String(output, 0, output.Length);

			return licStatus;	// 0 - success, 1 - trial period expired, 2 - invalid license key, 3 - license expired, 4 - license for beta
		}

		/// <summary>
		/// Format switches that subclasses override to choose between the application list and the
		/// key-file entry.
		/// </summary>
		protected virtual bool UsesEntryList()
		{
			return true;
		}
		protected virtual bool UsesLegacyFlags()
		{
			return false;
		}
		protected virtual bool IsLicenseDataPresent()
		{
			return licenseDataPresent;
		}

		/// <summary>
		/// Check installed license.
		/// </summary>
		/// <param name="licenseKey"> output license string </param>
		/// <param name="error"> output error type (is used for GetStatus) </param>
		/// <returns> key check result status </returns>
		public int LoadRegistryLicense(out string licenseKey, out string error)
		{
			// Reads the default value of the HKEY_CLASSES_ROOT subkey. Returns 11 with the message
			// on a SecurityException, 1 when the key or value is missing or not a byte array, and
			// otherwise the short-form check of its Base64 text, which is also returned in
			// licenseKey.
			error = null;
			licenseKey = null;
			byte[] keybuf = null;

			byte[] keyname = GetRegistryPath();
			RegistryKey rk = null;
			try
			{
				rk = Registry.ClassesRoot.OpenSubKey(CryptoHelper.DecryptString(keyname));
			}
			catch (System.Security.SecurityException e)
			{
				error = e.Message;
				return 11; //SecException
			}

			if (rk == null)
				return 1;	// trial

			try
			{
				keybuf = rk.GetValue(null) as byte[];
			}
			finally
			{
				rk.Close();
			}
			if (keybuf == null)
				return 1;	// trial

			licenseKey = Convert.ToBase64String(keybuf, 0, keybuf.Length);
			return ValidateLicense(licenseKey, null, false, out error);
		}

		/// <summary>
		/// Returns the text before the first zero within maxLength bytes, "Tool\0" giving "Tool".
		/// With no zero in that range, len stays 0 and the result is empty.
		/// </summary>
		private string ReadZeroTerminatedString(byte[] data, int offset, int maxLength)
		{
			int len = 0;
			for (int i = 0; i < maxLength; i++)
			{
				if (data[offset + i] == 0)
				{
					len = i;
					break;
				}
			}
			return GetDefaultEncoding().GetString(data, offset, len);
		}
		/// <summary>
		/// Takes the text of FullName before the first comma and adds the extension of Location, so
		/// "Tool, Version=..." at "C:\x\Tool.exe" gives "Tool.exe". If Location throws, the
		/// extension is null and only the name is returned.
		/// </summary>
		internal static string GetAssemblyFileName(Assembly assembly)
		{
			string fn = assembly.FullName;
			string location = null;
			try
			{
				location = assembly.Location;
			}
			catch  // for mono
			{
			}
			return fn.Substring(0, fn.IndexOf(',')) + Path.GetExtension(location);
		}
		/// <summary>
		/// Check customer key.
		/// </summary>
		/// <param name="licenseKey">Customer key.</param>
		/// <param name="assembly"> </param>
		/// <param name="isFullKey"> false - after setting license key, true - after check license</param>
		/// <param name="assemblyName">Name of the assembly</param>
		/// <param name="error">Error description string, if license validation fails</param>
		/// <returns></returns>
		public int ValidateForAssembly(string licenseKey, Assembly assembly, bool isFullKey, out string assemblyName, out string error)
		{
			// Uses the simple name before the first comma, or null when there is no assembly.
			if (assembly != null)
				assemblyName = assembly.FullName.Substring(0, assembly.FullName.IndexOf(','));
			else
				assemblyName = null;
			return ValidateLicense(licenseKey, assemblyName, isFullKey, out error);
		}

		public int ValidateLicense(string licenseKey, string appName, bool isFullKey, out string error)
		{
			// Return codes follow the list at the end of CreateLicense, with 9 and 11 also
			// possible. error holds a numeric code string or an application name.
			error = null;
			if (licenseKey == null || licenseKey == "")
				return 1;
			byte[] rawdata = null;
			try
			{
				rawdata = Convert.FromBase64String(licenseKey);
			}
			catch // can not decode base64 licence file
			{
			}
			if (rawdata == null)
			{
				error = "1";
				return 2;
			}
			BlockCipher key = this.GetCipher();
			byte[] plain;
			byte[] buf = null;
			if (!isFullKey)
			{
				plain = new byte[rawdata.Length];

				// The short stored form must be at least 48 bytes long.
				if (rawdata.Length < 48)
				{
					error = "2";
					return 2; // license file too small
				}

				key.b(rawdata, 0, rawdata.Length, plain, 0, new byte[8]);
			}
			else
			{
				buf = new byte[rawdata.Length];
				key.b(rawdata, 0, rawdata.Length, buf, 0, new byte[8]);

				// Full form: the size in bytes 0 and 1 must fit the buffer, and its last two bytes
				// must be the check value written by CreateLicense.
				int writesize = buf[1] << 8 | buf[0];
				if (writesize > buf.Length)
				{
					error = "3";
					return 2;
				}

				if ((buf[writesize - 1] << 8 | buf[writesize - 2]) != 43347)
				{
					error = "4";
					return 2; // invalid file check
				}

				// The payload length is read from bytes 3 and 4, and the payload at offset 5 is
				// passed through the cipher again into plain.
				int plainLength = buf[4] << 8 | buf[3];

				if (plainLength < 48)
				{
					error = "4";
					return 9;
				}
				plain = new byte[plainLength];
				key.b(buf, 5, plain.Length, plain, 0, new byte[8]);
			}
			byte[] sg = GetHeaderMagic();
			for (int i = 0; i < sg.Length; i++)
			{
				if (sg[i] != plain[i])
				{
					error = "5";
					return 2; // invalid file signature
				}
			}

			bool bBeta = false;
			if (!isFullKey)
			{
				// Short form: bytes 8 and 9 must be 1 and 8, and bytes 10..17 are compared with
				// the machine id. A mismatch is rejected with "7" only when byte 18 equals the
				// current agentIdFlags and those flags are not 3; otherwise the loop stops and the
				// key is accepted.
				if (plain[8] != 1 || plain[9] != 8)
				{
					error = "6";
					return 2; // invalid machine specific signature
				}
				byte[] agentID = this.GetAgentId();
				if (agentID == null || agentID.Length != 8)
					return 1;
				for (int i = 0; i < 8; i++)
				{
					if (plain[10 + i] != agentID[i])
					{
						if (plain[18] != agentIdFlags || agentIdFlags == 3)
							break;
						error = "7";
						return 2; // invalid machine specific signature
					}
				}
				bBeta = false;
			}
			else
			{
				// These offsets follow the CreateLicense layout: the product name field comes
				// right after the payload, and the flag byte after its 256 bytes.
				int offs = 5 + plain.Length;
				int flags = offs + 256;
				bBeta = (buf[flags] & 2) != 0;

				if (buf[2] == 0)
					return 2;

				//Check application name
				if ((buf[flags] & 16) == 0)
				{
					// With bit 16 clear: from version 2 on, a nonempty list must contain the entry
					// assembly's file name, compared case-insensitively. With an empty list, the
					// assembly's simple name must equal appName. Otherwise the product name field
					// must equal appName, unless the tutorial bit is set and appName equals the
					// decoded tag0.
					int listSize = 0;
					Assembly asm = Assembly.GetEntryAssembly();
					if (buf[2] >= 2)
					{
						int j = flags + 1;
						listSize = buf[j++];
						bool bFound = false;
						if (listSize > 0 && asm != null)
						{
							for (int i = 0; i < listSize; i++)
							{
								// j moves past the name by its character count and past the
								// terminator, which assumes one byte per character; an empty name
								// only moves past its zero byte.
								string app = ReadZeroTerminatedString(buf, j, buf.Length - j);
								j++;
								if (app == null || app == "")
									continue;
								j += app.Length;
								if (String.Compare(app, GetAssemblyFileName(asm), true, CultureInfo.InvariantCulture) == 0)
								{
									bFound = true;
									break;
								}
							}
							if (!bFound)
							{
								error = GetAssemblyFileName(asm);
								return 6; // Invalid application
							}
						}
					}

					byte[] tag0 = new byte[] { 79, 137, 36, 89, 85, 59, 42, 13, 42, 95, 8, 202, 6, 182, 43, 128 };
					bool bTutorial = (buf[flags] & 4) != 0;
					if (asm != null && listSize == 0 && String.Compare(asm.GetName().Name, appName, true, CultureInfo.InvariantCulture) != 0)
					{
						error = asm.GetName().Name;
						return 6; // Invalid application
					}
					else
						if (String.Compare(this.ReadZeroTerminatedString(buf, offs, 255), appName, StringComparison.CurrentCultureIgnoreCase) != 0)
					{
						if (!bTutorial || 0 != String.Compare(appName, CryptoHelper.DecryptString(tag0), StringComparison.CurrentCultureIgnoreCase)) // check for tutorial
						{
							error = appName;
							return 7; // Invalid application
						}
					}
				}

				// Bit 32: a two-byte little-endian length at flags + 1 and then the entry, which
				// must fit the buffer and pass VerifyEntry.
				if ((buf[flags] & 32) != 0)
				{
					int reservedOffs = flags + 1;
					int reservedLength = buf[reservedOffs + 1] << 8 | buf[reservedOffs];
					if (reservedOffs + 2 + reservedLength > buf.Length)
					{
						error = "11";
						return 2;
					}
					byte[] reserved = new byte[reservedLength];
					Buffer.BlockCopy(buf, reservedOffs + 2, reserved, 0, reserved.Length);
					if (!VerifyEntry(reserved))
					{
						error = "12";
						return 2; // invalid reserved
					}
				}
				if ((buf[flags] & 8) != 0)
					return 9;
			}

			// Eight bytes at payload offset 40 read as a little-endian double. A value between
			// 364999 and 365001 marks a beta: it gives 0 when the beta bit is set, else 4.
			double val = ReadDouble(plain, 40);
			DateTime date = DateTime.Today;
			if (val > 364999 && val < 365001) // BETA
			{
				if (bBeta)
					return 0;
				else
					return 4;
			}
			else
			{
				// Otherwise the value must be in range, and subtracting (int)val - 2 days from
				// today must land on 1..30 January 1900. A result of 15 January gives 0 and 31
				// January gives 3.
				bool bValid = true;
				if (val < -657435 || val > 2958466)
					bValid = false;
				else
				{
					date = date.AddDays(-(int)val + 2);
					if (date.Year != 1900 || date.Month > 1 || date.Day > 30) // have to use bountary cases
						bValid = false;
				}

				if (!bValid)
					return 3; // license key expired
				else
					return 0;
			}
		}

		/// <summary>
		/// Reverses the eight bytes on big-endian hosts so the value is always read as
		/// little-endian.
		/// </summary>
		private static double ReadDouble(byte[] value, int startIndex)
		{
			if (!BitConverter.IsLittleEndian)
			{
				byte[] numArray = new byte[8];
				int index = startIndex + 7;
				for (int i = 0; i < 8; i++)
				{
					numArray[i] = value[index--];
				}
				value = numArray;
				startIndex = 0;
			}
			return BitConverter.ToDouble(value, startIndex);
		}

		/// <summary>
		/// Tries two registry subkeys for the process bitness in order, reading one named string
		/// value. Failing both, it joins three values from a fallback subkey and returns null
		/// uncached if that subkey is absent. The id, capped at 30 characters and encoded with the
		/// default encoding, goes to a new cipher's b method, and a fixed 8-byte buffer through its
		/// a method becomes agentId.
		/// </summary>
		private byte[] GetAgentId()
		{
			lock (this)
			{
				if (agentId != null)
					return agentId;

				byte[] rawdata = null;
				ArrayList keys = new ArrayList();
				if (IntPtr.Size == 8)
				{
					keys.Add(new byte[]{ 137, 148, 139, 180, 142, 206, 60, 16, 70, 210, 163, 247, 158, 118, 163, 172, 71, 182, 174, 238, 103, 244, 173, 140, 198, 6, 46, 135, 240, 152, 94, 1, 193, 147, 102, 39, 25, 189, 30, 72, 164, 91, 249, 118, 75, 78, 145, 154, 165, 149, 124, 122, 22, 100, 73, 29 });
					keys.Add(new byte[]{ 74, 195, 178, 105, 146, 124, 49, 178, 233, 58, 3, 207, 216, 179, 221, 52, 99, 165, 25, 84, 172, 16, 249, 159, 203, 200, 46, 160, 92, 238, 145, 163, 118, 5, 227, 169, 163, 218, 33, 218, 240, 12, 251, 209, 85, 218, 4, 253, 126, 58, 66, 114, 170, 120, 231, 141, 186, 167, 54, 191, 69, 26, 110, 190 });
				}
				else
				{
					keys.Add(new byte[]{ 103, 26, 209, 7, 170, 211, 50, 25, 192, 11, 80, 22, 33, 98, 6, 241, 95, 188, 52, 186, 32, 167, 78, 246, 71, 81, 31, 137, 195, 163, 240, 202, 133, 66, 57, 109, 110, 224, 3, 90, 127, 52, 62, 253, 193, 192, 37, 172 });
					keys.Add(new byte[]{ 48, 36, 79, 47, 67, 162, 135, 100, 135, 175, 66, 171, 148, 19, 226, 228, 168, 104, 99, 126, 167, 202, 221, 41, 170, 43, 245, 119, 227, 245, 5, 222, 6, 249, 209, 28, 25, 42, 175, 198, 165, 239, 89, 225, 23, 229, 168, 184 });
				}

				RegistryKey rk;
				string id = null;
				agentIdFlags = (byte)(IntPtr.Size == 8 ? 4 : 0);
				for (int k = 0; k < keys.Count; k++)
				{
					rk = Registry.LocalMachine.OpenSubKey(CryptoHelper.DecryptString((byte[])keys[k]));
					if (rk != null)
					{
						try
						{
							byte[] key = new byte[]{ 237, 245, 107, 156, 45, 48, 49, 195, 165, 140, 57, 162, 143, 149, 193, 39 };
							id = rk.GetValue(CryptoHelper.DecryptString(key)) as string;
						}
						finally
						{
							rk.Close();
						}
						if (id != null)
						{
							// The first key gives 1 and the second gives 2, so a 64-bit process
							// that used the first key gets 5.
							agentIdFlags = (byte)(agentIdFlags | (k + 1));
							break;
						}
					}
				}

				if (id == null)
				{
					// The fallback adds 3, so a 64-bit process gets 7.
					agentIdFlags |= 3;

					byte[] key;
					if (IntPtr.Size == 8)
						key = new byte[]{ 74, 195, 178, 105, 146, 124, 49, 178, 233, 58, 3, 207, 216, 179, 221, 52, 99, 165, 25, 84, 172, 16, 249, 159, 203, 200, 46, 160, 92, 238, 145, 163, 118, 5, 227, 169, 163, 218, 33, 218, 240, 12, 251, 209, 85, 218, 4, 253, 126, 58, 66, 114, 170, 120, 231, 141, 186, 167, 54, 191, 69, 26, 110, 190 };
					else
						key = new byte[]{ 48, 36, 79, 47, 67, 162, 135, 100, 135, 175, 66, 171, 148, 19, 226, 228, 168, 104, 99, 126, 167, 202, 221, 41, 170, 43, 245, 119, 227, 245, 5, 222, 6, 249, 209, 28, 25, 42, 175, 198, 165, 239, 89, 225, 23, 229, 168, 184 };

					rk = Registry.LocalMachine.OpenSubKey(CryptoHelper.DecryptString(key));
					if (rk == null)
						return null;

					try
					{
						byte[][] keys0 = new byte[][]
						{
							new byte[]{ 130, 84, 160, 167, 48, 25, 223, 219, 229, 179, 88, 73, 232, 38, 248, 37, 68, 74, 217, 57, 218, 140, 57, 69 },
							new byte[]{ 47, 193, 13, 9, 98, 139, 30, 49, 110, 81, 52, 81, 34, 224, 222, 165 },
							new byte[]{ 197, 206, 29, 171, 22, 175, 101, 157, 217, 22, 28, 108, 55, 41, 242, 155, 24, 44, 52, 78, 201, 62, 25, 2 }
						};

						// Missing values are skipped, so the id can be empty.
						id = "";
						for (int k = 0; k < keys0.Length; k++)
						{
							object s = rk.GetValue(CryptoHelper.DecryptString(keys0[k]));
							if (s != null)
								id += s.ToString();
						}
					}
					finally
					{
						rk.Close();
					}
				}

				if (id.Length > 30)
					id = id.Substring(0, 30);

				rawdata = Encoding.Default.GetBytes(id);
				if (rawdata == null)
					return null;

				BlockCipher key1 = new BlockCipher();
				key1.b(rawdata);
				agentId = new byte[8];
				// Placeholder for the agent id salt.
				byte[] buf = new byte[8];
				key1.a(buf, 0, buf.Length, agentId, 0, new byte[8]);

				return agentId;
			}
		}

		/// <summary>
		/// Creates the single shared instance under a type lock; it is always the base class.
		/// </summary>
		public static LicenseManager2 GetInstance()
		{
			lock (typeof(LicenseManager2))
			{
				if (Instance == null)
					Instance = new LicenseManager2();
				return Instance;
			}
		}

		/// <summary>
		/// The first call builds the cipher from GetCipherKey, and later calls return the cached
		/// one.
		/// </summary>
		private BlockCipher GetCipher()
		{
			lock (this)
			{
				if (cipher != null)
					return cipher;

				cipher = new BlockCipher();
				cipher.b(GetCipherKey());
				return cipher;
			}
		}

		/// <summary>
		/// Both file names are stored encrypted and turned into text through CryptoHelper;
		/// subclasses may override them.
		/// </summary>
		protected virtual string GetLicenseFileName()
		{
			return CryptoHelper.DecryptString(new byte[]{ 23, 92, 239, 149, 235, 66, 187, 65, 108, 226, 84, 205, 190, 138, 68, 139, 0, 11, 231, 116, 237, 207, 197, 230 });
		}
		protected virtual string GetKeyFileName()
		{
			return CryptoHelper.DecryptString(new byte[]{ 254, 230, 177, 206, 187, 33, 180, 133, 11, 133, 96, 115, 33, 165, 13, 148 });
		}
	}

	// Licensing
	internal class CryptoHelper
	{
		/// <summary>
		/// Built once by GetCipher from GetKeyBytes and shared by every method of this class.
		/// </summary>
		private static BlockCipher cipher;

		public CryptoHelper()
		{
		}

		private static Encoding GetEncoding()
		{
			return Encoding.Default;
		}
		private static byte[] GetKeyBytes()
		{
			// Placeholder for the cipher key.
			return new byte[16];
		}
		/// <summary>
		/// After the cipher's b method, the first two bytes give a little-endian length. A result
		/// starting 4,0 yields the text of bytes 2..5 in the default encoding.
		/// </summary>
		public static string DecryptString(byte[] data)
		{
			BlockCipher aa = GetCipher();
			byte[] ab = new byte[data.Length];
			aa.b(data, 0, data.Length, ab, 0, new byte[8]);
			int aj = ab[1] << 8 | ab[0];
			return GetEncoding().GetString(ab, 2, aj);
		}
		/// <summary>
		/// Same layout as DecryptString, but the length-prefixed bytes are returned as they are.
		/// </summary>
		public static byte[] DecryptBytes(byte[] data)
		{
			BlockCipher ae = GetCipher();
			byte[] ab = new byte[data.Length];
			ae.b(data, 0, data.Length, ab, 0, new byte[8]);
			int aj = ab[1] << 8 | ab[0];
			byte[] ad = new byte[aj];
			Buffer.BlockCopy(ab, 2, ad, 0, aj);
			return ad;
		}
		/// <summary>
		/// Writes the cipher output into the caller's buffer, which must hold data.Length bytes,
		/// and then copies out the length-prefixed contents.
		/// </summary>
		public static byte[] DecryptBuffer(byte[] data, byte[] buffer, byte[] unused)
		{
			GetCipher().b(data, 0, data.Length, buffer, 0, new byte[8]);
			int aj = buffer[1] << 8 | buffer[0];
			byte[] ad = new byte[aj];
			Buffer.BlockCopy(buffer, 2, ad, 0, aj);
			return ad;
		}
		/// <summary>
		/// The first call builds the cipher under a type lock, and later calls reuse it.
		/// </summary>
		private static BlockCipher GetCipher()
		{
			lock (typeof(CryptoHelper))
			{
				if (cipher != null)
					return cipher;

				cipher = new BlockCipher();
				cipher.b(GetKeyBytes());
				return cipher;
			}
		}
	}
}
