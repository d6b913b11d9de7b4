/*
 * Parses a license text and validates it, leaving its decoded fields in this object for the
 * getters. The constructor joins the non-comment lines and calls decodeLicense. That method
 * hex-decodes the text, RSA-decrypts it with PRIVATE_KEY, unscrambles the result and splits it
 * into dash-separated fields checked against a checksum. Any Java-mapped failure leaves trial
 * values in place, so isValid is the only reliable success check.
 */
using System;
using System.Text;

namespace cytanor.html.utils {
    public class JWebEngineLicense : global::java.lang.Object
    {
        /// <summary>
        /// PKCS#8-encoded RSA private key bytes read by decodeLicense; they are set once in the
        /// static constructor.
        /// </summary>
        internal static byte[] PRIVATE_KEY;
        
        /// <summary>
        /// Holds the joined input text at first; decodeLicense overwrites it with the dash-free
        /// text and then the decrypted text, so after a failure it may hold any of these stages.
        /// </summary>
        private string license;
        
        private int checksum;
        
        private long timestamp;
        
        private int licenseType;
        
        private int majorVersion;
        
        private string licenseE;
        
        public JWebEngineLicense(string license)
        {
            this.license = null;
            this.majorVersion = -1;
            if (license != null)
            {
                string sep = "\n";
                // With CRLF endings the text is split on "\n", and trim removes the leftover "\r";
                // only text with no "\n" at all is split on "\r".
                if (global::java.lang.String.instancehelper_indexOf(license, sep) < 0)
                {
                    sep = "\r";
                }
                StringBuilder sb = new StringBuilder();
                string[] lines = global::java.lang.String.instancehelper_split(license, sep);
                foreach (string rawLine in lines)
                {
                    string line = global::java.lang.String.instancehelper_trim(rawLine);
                    // Lines starting with "#" are dropped, and the kept lines are joined with no
                    // separator between them.
                    if (line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                    {
                        sb.Append(line);
                    }
                }
                this.license = sb.ToString();
            }
            try
            {
                // A null input leaves license null, so decodeLicense throws and the catch below
                // applies the trial values.
                decodeLicense();
            }
            catch (Exception ex)
            {
                global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // Exceptions that do not map to a Java exception are rethrown unchanged.
                if (e == null)
                {
                    throw;
                }
                // Only these four fields are reset, so timestamp keeps any value parsed before the
                // failure.
                this.checksum = -1;
                this.licenseType = -1;
                this.majorVersion = -1;
                this.licenseE = "Trial License";
            }
        }
        
        public virtual bool isValid()
        {
            // Failure paths set majorVersion to -1, so only a decoded and checksum-verified
            // version of 1 passes.
            return this.majorVersion == 1;
        }
        
        private void decodeLicense()
        {
            if (license == null)
            {
                string msg = "License must be set";
                throw new global::java.lang.IllegalArgumentException(msg);
            }
            license = license.Replace("-", "");
            global::java.security.KeyFactory kf = global::java.security.KeyFactory.getInstance("RSA");
            global::java.security.PrivateKey privatekey = kf.generatePrivate(new global::java.security.spec.PKCS8EncodedKeySpec(PRIVATE_KEY));
            global::javax.crypto.Cipher cipher = global::javax.crypto.Cipher.getInstance(((global::java.security.Key)privatekey).getAlgorithm());
            cipher.init(global::javax.crypto.Cipher.DECRYPT_MODE, (global::java.security.Key)privatekey);
            int i = 0;
            global::java.io.ByteArrayOutputStream baos = new global::java.io.ByteArrayOutputStream();
            // Each pair of hex digits becomes one byte: "0A" gives 10, and "FF" gives 255, which
            // the sbyte cast turns into -1 and write stores as 0xFF. An odd-length string throws
            // on the last substring.
            while (i < license.Length)
            {
                baos.write((sbyte)global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(license, i, i + 2), 16));
                i += 2;
            }
            byte[] res = cipher.doFinal(baos.toByteArray());
            // The decrypted bytes are turned into text with the platform default charset.
            license = global::java.lang.String.newhelper(res);
            char[] chars = new char[license.Length];
            // Rotates the string by half its length: with "abcde", mid is 2, so "ab" moves to the
            // end, giving "cdeab".
            int mid = license.Length / 2;
            int i2 = 0;
            while (i2 < license.Length)
            {
                if (i2 < mid)
                {
                    chars[chars.Length - mid + i2] = license[i2];
                }
                else
                {
                    chars[i2 - mid] = license[i2];
                }
                i2++;
            }
            char[] res2 = new char[chars.Length];
            int i3 = 0;
            // Swaps each adjacent pair and keeps an odd final character in place: "cdeab" becomes
            // "dcaeb".
            while (i3 < chars.Length)
            {
                if (i3 % 2 != 0)
                {
                    res2[i3] = chars[i3 - 1];
                    res2[i3 - 1] = chars[i3];
                }
                else
                {
                    if (i3 == chars.Length - 1)
                    {
                        res2[i3] = chars[i3];
                    }
                }
                i3++;
            }
            string res2_ = new string(res2);
            i = 0;
            global::java.io.ByteArrayOutputStream baos2 = new global::java.io.ByteArrayOutputStream();
            // license and res2_ have the same length, so this bound also covers res2_.
            while (i < license.Length)
            {
                baos2.write((sbyte)global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(res2_, i, i + 2), 16));
                i += 2;
            }
            int sum = 0;
            string dataC = baos2.toString("UTF8");
            // At least five dash-separated parts are required. Extra dashes stay inside the
            // leading text that becomes licenseE.
            if (global::java.lang.String.instancehelper_split(dataC, "-").Length < 5)
            {
                string msg = "License is invalid";
                throw new global::java.lang.IllegalArgumentException(msg);
            }
            // Fields are taken from the right in this order: checksum, timestamp, type, major
            // version, and the rest as licenseE.
            int pos = dataC.LastIndexOf('-');
            if (pos != -1)
            {
                checksum = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(dataC, pos + 1));
                dataC = global::java.lang.String.instancehelper_substring(dataC, 0, pos);
            }
            pos = dataC.LastIndexOf('-');
            if (pos != -1)
            {
                timestamp = global::java.lang.Long.parseLong(global::java.lang.String.instancehelper_substring(dataC, pos + 1));
                dataC = global::java.lang.String.instancehelper_substring(dataC, 0, pos);
                // The sum uses the re-formatted number, so "0100" counts as "100", adding
                // 49+48+48=145.
                foreach (char ch in global::java.lang.String.valueOf(timestamp))
                {
                    sum += ch;
                }
            }
            pos = dataC.LastIndexOf('-');
            if (pos != -1)
            {
                string type = global::java.lang.String.instancehelper_substring(dataC, pos + 1);
                // "unlimited" maps to -1. Any other type must parse as an integer, and its raw
                // text adds to the sum.
                if ("unlimited".Equals(type))
                {
                    licenseType = -1;
                }
                else
                {
                    licenseType = global::java.lang.Integer.parseInt(type);
                }
                foreach (char ch in type)
                {
                    sum += ch;
                }
                dataC = global::java.lang.String.instancehelper_substring(dataC, 0, pos);
            }
            pos = dataC.LastIndexOf('-');
            if (pos != -1)
            {
                majorVersion = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(dataC, pos + 1));
                dataC = global::java.lang.String.instancehelper_substring(dataC, 0, pos);
                foreach (char ch in global::java.lang.String.valueOf(majorVersion))
                {
                    sum += ch;
                }
            }
            licenseE = dataC;
            foreach (char ch in licenseE)
            {
                sum += ch;
            }
            // For "ab-1-5-100-442", the sum is 145 (timestamp) + 53 (type) + 49 (major version) +
            // 195 ("ab") = 442, which matches the checksum.
            if (sum != this.checksum)
            {
                string msg = "Checksum is invalid.";
                throw new global::java.lang.IllegalArgumentException(msg);
            }
        }
        
        public virtual int getChecksum()
        {
            return this.checksum;
        }
        
        /// <summary>
        /// Returns -1 both for an "unlimited" license and after a failed decode.
        /// </summary>
        public virtual int getLicenseType()
        {
            return this.licenseType;
        }
        
        public virtual string getLicense()
        {
            return this.license;
        }
        
        public virtual string getLicenseE()
        {
            return this.licenseE;
        }
        
        public virtual int getMajorVersion()
        {
            return this.majorVersion;
        }
        
        public virtual long getTimestamp()
        {
            return this.timestamp;
        }
        
        static JWebEngineLicense()
        {
            // PKCS#8 encoded RSA key placeholder; supply the real key material at build time.
            JWebEngineLicense.PRIVATE_KEY = new byte[] {
                0x00
            };
        }
    }
}
