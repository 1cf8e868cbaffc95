using System;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Web.Security;

using HMACMD5 = WebQuery.NELicenseProvider.HMACMD5;

namespace WebQuery
{
	//this class stores & check the user's key with the associated winProduct key

	public class KeyCode
	{
		/// <summary>
		/// The key is valid only when it equals the SHA1 text of the HMAC of the product ID,
		/// matching what the generator makes.
		/// </summary>
		public static bool checkKeyCode(string strUsersKey, string strUsersWinProductKey)
		{
			//to develop a licensed version of a program, we must also develop a key generator
			//so here we create the same HMACMD5 hash from the same key we developed via the key generator tab
			HMACMD5 hasher = new HMACMD5("YOUR_HMAC_KEY");
			//we send in the user's windows product Key, it is hashed based upon the encryption key we used
			string strHashedMS1 = hasher.ComputeHash(strUsersWinProductKey);
			//now we translate it into a SHA1 to securely store in text files
			strHashedMS1 = FormsAuthentication.HashPasswordForStoringInConfigFile(strHashedMS1, "SHA1");
			//if the strings match, the key is valid
			return (strHashedMS1 == strUsersKey);
		}

		public static void storeKeyCode(string strUsersKey, Type type)
		{
			// The licence file is named after the assembly and kept in the working folder; keys
			// are appended, never replaced.
			string strFileName = type.Assembly.GetName().Name;
			string strLicenseFile = strFileName + ".lic";
			try
			{
				//append the new key to the license file
				StreamWriter sw = new StreamWriter(strLicenseFile, true);
				sw.WriteLine(strUsersKey);
				sw.Close();
			}
			catch
			{
				MessageBox.Show("Error updating license file", "IO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		//retrieves the Windows product Key
		//code is currently specific for XP
		public static string getHashedProductKey()
		{
			// Create a new searcher looking at the activation key
			string result = "";
			// On any failure, or with no rows, the ID stays empty and the empty string is still
			// hashed, so every such machine gets the same value.
			try
			{
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_WindowsProductActivation");
				foreach(ManagementObject queryObj in searcher.Get() )
				{
					result += queryObj["ProductID"];
				}
			}
			//if it's not XP, an exception is thrown
			catch
			{
			}
			//once we have the key, let's hash the HEX instead of having the user type it in
			result = FormsAuthentication.HashPasswordForStoringInConfigFile(result, "SHA1");
			return result;
		}

	}
}
