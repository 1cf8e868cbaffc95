/*
 * Grants a license for a type when the text file named after the type's assembly contains, as one
 * whole line, a two-stage hash of the string from KeyCode.getHashedProductKey. The first stage is
 * the nested keyed MD5, written out as dash-separated decimal bytes. The second stage is a SHA1 of
 * that text. A granted license is kept per type in a static collector, so the file is read and
 * checked only until the first success. A failed check caches nothing, so the next call tries the
 * file again.
 */
namespace WebQuery
{
    using System;
    using System.Text;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Security.Cryptography;
    using System.IO;
    using System.ComponentModel;
    using System.Web.Security; // For the hashing functionality


    /// <summary>
    /// Licence provider for class
    /// </summary>
    public class NELicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Static, so cached licenses are shared by every provider instance in the process.
        /// </summary>
        private static readonly NELicenseCollector LicenseCollector = new NELicenseCollector();

        /// <summary>
        /// Subclasses can override this to return a derived license; it is called only after the
        /// hash check succeeds, with the file's lines as read.
        /// </summary>
        protected virtual NELicense CreateLicense(
            Type type,
            ArrayList key)
        {
            return new NELicense(type, key);
        }

        /// <summary>
        /// Returns null when there is no file, the file is empty or no line matches; only a match
        /// creates a license and caches it.
        /// </summary>
        public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, Type type, Object instance, bool allowExceptions)
        {
            //get the hashed product key HD section
            string HASHDKey=KeyCode.getHashedProductKey();
            
            //we don't need to verify the serial number because if it is undefined
            //then the method will return an invalid license
            
            NELicense license = null;

            license = LicenseCollector.GetLicense(type);

            if (license == null)
            {
                // Next, try loading a license file
                ArrayList licenseData = GetLicenseData(type);

                //verify that the license key exists in the file
                if (licenseData != null && licenseData.Count > 0) 
                {
                    //verify that licenseData contains a value that matches HASHDKey
                    if (CheckLicenseValid(HASHDKey, licenseData)) 
                    {
                        license = CreateLicense(type, licenseData);
                        // Add the license to our internal license collection
                        LicenseCollector.AddLicense(type, license);
                    }
                }
            }
            return license;
        }

        /// <summary>
        /// Reads the stream line by line, with line breaks removed and blank lines kept. Returns
        /// null when there is no stream and an empty list for an empty stream. The finally block
        /// closes the stream even if reading throws.
        /// </summary>
        protected virtual ArrayList GetLicenseData(Type type)
        {
            ArrayList licenseData = null;

            Stream io = null;
            try
            {
                // Open a file or stream that contains our licensing information
                io = GetLicenseDataStream(type);

                if (io != null)
                {
                    StreamReader r = new StreamReader(io);
                    licenseData = new ArrayList();
                    while (r.Peek() >= 0)
                    {
                        licenseData.Add(r.ReadLine());
                    }
                }
            }
            finally
            {
                if (io != null)
                {
                    io.Close();
                    io = null;
                }
            }

            return licenseData;

        }

        /// <summary>
        /// The relative name is resolved against the current working directory; an assembly named
        /// WebQuery gives WebQuery.lic. Any exception while checking or opening the file is
        /// swallowed and, like a missing file, gives null.
        /// </summary>
        protected virtual Stream GetLicenseDataStream(Type type)
        {
            string assemblyName = type.Assembly.GetName().Name;

            try
            {
                string fileName = assemblyName + ".lic";
                if (File.Exists(fileName))
                    return new FileStream(
                        fileName, 
                        FileMode.Open, 
                        FileAccess.Read, 
                        FileShare.Read);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Contains compares strings exactly, so a line with extra spaces or a different letter
        /// case does not match the hash.
        /// </summary>
        protected bool CheckLicenseValid(
            string server,
            ArrayList licenseData)
        {
            //server is hashed via MD5 and then the hash is hashed via SHA1
            //this is done in order to comply with two different hash standards used
            //in web.config and the WIN32 .lic format


            //encode using MD5
            string hashedMD5 = new HMACMD5("<LICENSE_HMAC_KEY>").ComputeHash(server);

            //encode using SHA1
            string hashedSHA1 = FormsAuthentication.HashPasswordForStoringInConfigFile(
                hashedMD5, 
                "SHA1");

            //test whether the passed string is a member of the array
            return licenseData.Contains(hashedSHA1);

        }

        /// <summary>
        /// The inner MD5 hashes a 64-byte inner pad followed by the data, and the outer MD5 hashes
        /// a 64-byte outer pad followed by the inner digest, giving 16 bytes.
        /// </summary>
        public class HMACMD5:KeyedHashAlgorithm
        {
            private MD5 hash1;
            private MD5 hash2;
            private bool bHashing = false;
 
        
            private byte[ ] rgbInner = new byte[64];
            private byte[ ] rgbOuter = new byte[64];
        
            public HMACMD5(string strKey)
            {
                newHMACMD5(UTF8Encoding.ASCII.GetBytes(strKey));
            }
            public HMACMD5(byte[ ] rgbKey)
            {
                newHMACMD5(rgbKey);
            }
            /// <summary>
            /// A key longer than 64 bytes is replaced by its 16-byte MD5. A shorter key is XORed
            /// into the front of both pads and the remaining bytes stay 0x36 and 0x5C, which is the
            /// same as padding the key with zeros. For example, key byte 0x01 gives 0x37 inner and
            /// 0x5D outer.
            /// </summary>
            public void newHMACMD5(byte[ ] rgbKey)
            {
                HashSizeValue = 128; //128 bits for MD5
      
                hash1 = MD5.Create();
                hash2 = MD5.Create();
                if (rgbKey.Length > 64)
                    KeyValue = hash1.ComputeHash(rgbKey);
                else
                    KeyValue = (byte[ ])rgbKey.Clone();
      
                int i=0;
                for (i=0; i<64; i++)
                {
                    rgbInner[i] = 0x36;
                    rgbOuter[i] = 0x5C;
                }
                for (i=0; i<KeyValue.Length; i++)
                {
                    rgbInner[i] ^= KeyValue[i];
                    rgbOuter[i] ^= KeyValue[i];
                }
            }
      
            /// <summary>
            /// Clears the flag so the next computation starts again with the inner pad.
            /// </summary>
            public override void Initialize()
            {
                hash1.Initialize();
                hash2.Initialize();
                bHashing = false;
            }
      
            /// <summary>
            /// The inner pad goes into the inner MD5 once, ahead of the first chunk; bHashing
            /// records that so later chunks pass straight through.
            /// </summary>
            protected override void HashCore(byte[ ] rgb, int ib, int cb)
            {
                if (!bHashing)
                {
                    hash1.TransformBlock(rgbInner, 0, 64, rgbInner, 0);
                    bHashing = true;
                }
                hash1.TransformBlock(rgb, ib, cb, rgb, ib);
            }
      
            /// <summary>
            /// Returns text from ByteArrayString rather than hexadecimal, and CheckLicenseValid
            /// feeds that text to the SHA1 step.
            /// </summary>
            public string ComputeHash(string strData)
            {
                byte[ ] rgb = UTF8Encoding.ASCII.GetBytes(strData);
                return ByteArrayString(this.ComputeHash(rgb));
            }
            /// <summary>
            /// Writes each byte in decimal with no padding, joined by dashes; bytes {0, 255, 16}
            /// give "0-255-16".
            /// </summary>
            private string ByteArrayString(byte[ ] arr)
            {
                string s = "";
                for (int i=0; i<arr.Length; ++i)
                {
                    if (s != "")
                        s += "-";
                    s += arr[i].ToString();
                }
                return s;
            }
      
            /// <summary>
            /// Empty input still gets the inner pad here. Then the inner digest is finished, the
            /// outer MD5 hashes the outer pad plus that digest, and the flag is cleared.
            /// </summary>
            protected override byte[ ] HashFinal()
            {
                if (!bHashing)
                {
                    hash1.TransformBlock(rgbInner, 0, 64, rgbInner, 0);
                    bHashing = true;
                }
                hash1.TransformFinalBlock(new byte[0], 0, 0);
                hash2.TransformBlock(rgbOuter, 0, 64, rgbOuter, 0);
                hash2.TransformFinalBlock(hash1.Hash, 0, hash1.Hash.Length);
                bHashing = false;
                return hash2.Hash;
            }
        }
        
        /// <summary>
        /// Keyed by Type. Adding for a type that already has an entry replaces it, and a type with
        /// no entry gives null.
        /// </summary>
        private sealed class NELicenseCollector
        {
            private IDictionary _collectedLicenses;

            public NELicenseCollector()
            {
                _collectedLicenses = new HybridDictionary();
            }

            public void AddLicense(Type objectType, NELicense license)
            {
                if (objectType == null) 
                {
                    throw new ArgumentNullException("objectType");
                }
                if (license == null) 
                {
                    throw new ArgumentNullException("license");
                }
                _collectedLicenses[objectType] = license;
            }

            public NELicense GetLicense(Type objectType)
            {
                if (objectType == null) 
                {
                    throw new ArgumentNullException("objectType");
                }
                if (_collectedLicenses.Count == 0) 
                {
                    return null;
                }
                return (NELicense)(_collectedLicenses[objectType]);
            }

            /// <summary>
            /// After removal, the provider's next GetLicense for that type reads and checks the
            /// license file again.
            /// </summary>
            public void RemoveLicense(Type objectType)
            {
                if (objectType == null)
                {
                    throw new ArgumentNullException("objectType");
                }
                _collectedLicenses.Remove(objectType);
            }
        }


    }
}
