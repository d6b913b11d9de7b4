// Stand-in for javax.crypto: Cipher (AES/DES/DESede/RSA), Mac (HMAC), SecretKeyFactory (PBKDF2), KeyGenerator and the key specs,
// over System.Security.Cryptography.
using SC = global::System.Security.Cryptography;

namespace javax.crypto
{
    public partial interface SecretKey : java.security.Key, javax.security.auth.Destroyable { }

    public partial class Cipher : java.lang.Object
    {
        public const int ENCRYPT_MODE = 1, DECRYPT_MODE = 2, WRAP_MODE = 3, UNWRAP_MODE = 4;
        private readonly string transformation, alg, mode, padding;
        private int opmode;
        private java.security.Key key;
        private byte[] iv;
        private global::System.IO.MemoryStream buf = new global::System.IO.MemoryStream();

        protected Cipher(string transformation)
        {
            this.transformation = transformation;
            var p = transformation.Split('/');
            alg = p[0].ToUpperInvariant();
            mode = p.Length > 1 ? p[1].ToUpperInvariant() : alg == "RSA" ? "ECB" : "ECB";
            padding = p.Length > 2 ? p[2].ToUpperInvariant() : alg == "RSA" ? "PKCS1PADDING" : "PKCS5PADDING";
        }
        public static Cipher getInstance(string transformation)
        {
            if (transformation == null) throw new java.security.NoSuchAlgorithmException("Null transformation");
            var c = new Cipher(transformation);
            switch (c.alg) { case "AES": case "DES": case "DESEDE": case "TRIPLEDES": case "RSA": break; default: throw new java.security.NoSuchAlgorithmException("Cannot find any provider supporting " + transformation); }
            switch (c.mode) { case "ECB": case "CBC": case "NONE": break; default: throw new java.security.NoSuchAlgorithmException("Cannot find any provider supporting " + transformation); }
            switch (c.padding) { case "PKCS5PADDING": case "PKCS7PADDING": case "NOPADDING": case "PKCS1PADDING": case "OAEPPADDING": case "OAEPWITHSHA-1ANDMGF1PADDING": case "OAEPWITHSHA-256ANDMGF1PADDING": break; default: throw new NoSuchPaddingException("Unsupported padding " + c.padding); }
            return c;
        }
        /// <summary>
        /// The provider name is ignored here, while Java throws NoSuchProviderException when no
        /// provider of that name is installed.
        /// </summary>
        public static Cipher getInstance(string transformation, string provider) => getInstance(transformation);
        public string getAlgorithm() => transformation;
        public int getBlockSize() => alg == "AES" ? 16 : alg == "RSA" ? 0 : 8;
        public byte[] getIV() => (byte[])iv?.Clone();
        public void init(int opmode, java.security.Key key) => init(opmode, key, (java.security.spec.AlgorithmParameterSpec)null);
        public void init(int opmode, java.security.Key key, java.security.SecureRandom random) => init(opmode, key);
        public void init(int opmode, java.security.Key key, java.security.spec.AlgorithmParameterSpec @params)
        {
            if (key == null) throw new java.security.InvalidKeyException("No key");
            // This stub does not check the key's length or algorithm at init; a bad AES or DES key
            // surfaces only in doFinal as InvalidKeyException, whereas Java rejects it here.
            this.opmode = opmode; this.key = key; buf = new global::System.IO.MemoryStream();
            iv = (@params as javax.crypto.spec.IvParameterSpec)?.getIV();
            if (mode == "CBC" && iv == null)
            {
                if (opmode == DECRYPT_MODE) throw new java.security.InvalidKeyException("Parameters missing");
                iv = SC.RandomNumberGenerator.GetBytes(getBlockSize());
            }
        }
        public void init(int opmode, java.security.cert.Certificate certificate) => init(opmode, certificate.getPublicKey());
        public byte[] update(byte[] input) => update(input, 0, input.Length);
        /// <summary>
        /// All input is buffered until doFinal and an empty array is returned, unlike Java, which
        /// returns the output of every block completed so far.
        /// </summary>
        public byte[] update(byte[] input, int off, int len) { buf.Write(input, off, len); return new byte[0]; }
        public byte[] doFinal(byte[] input) => doFinal(input, 0, input.Length);
        public byte[] doFinal(byte[] input, int off, int len) { buf.Write(input, off, len); return doFinal(); }
        public byte[] doFinal()
        {
            byte[] data = buf.ToArray(); buf = new global::System.IO.MemoryStream();
            if (key == null) throw new java.lang.IllegalStateException("Cipher not initialized");
            try
            {
                if (alg == "RSA") return rsa(data);
                using SC.SymmetricAlgorithm s = alg == "AES" ? SC.Aes.Create() : alg == "DES" ? SC.DES.Create() : SC.TripleDES.Create();
                s.Key = key.getEncoded();
                var pad = padding == "NOPADDING" ? SC.PaddingMode.None : SC.PaddingMode.PKCS7;
                bool enc = opmode == ENCRYPT_MODE || opmode == WRAP_MODE;
                if (mode == "CBC") return enc ? s.EncryptCbc(data, iv, pad) : s.DecryptCbc(data, iv, pad);
                return enc ? s.EncryptEcb(data, pad) : s.DecryptEcb(data, pad);
            }
            catch (SC.CryptographicException e) when (padding != "NOPADDING" && opmode == DECRYPT_MODE) { throw new BadPaddingException(e.Message); }
            catch (SC.CryptographicException e) { throw new IllegalBlockSizeException(e.Message); }
            catch (global::System.ArgumentException e) { throw new java.security.InvalidKeyException(e.Message); }
        }
        private byte[] rsa(byte[] data)
        {
            if (!(key is java.security.NetKey k) || !(k.net is SC.RSA r)) throw new java.security.InvalidKeyException("No RSA key");
            var pad = padding switch { "OAEPPADDING" or "OAEPWITHSHA-1ANDMGF1PADDING" => SC.RSAEncryptionPadding.OaepSHA1, "OAEPWITHSHA-256ANDMGF1PADDING" => SC.RSAEncryptionPadding.OaepSHA256, _ => SC.RSAEncryptionPadding.Pkcs1 };
            bool enc = opmode == ENCRYPT_MODE || opmode == WRAP_MODE;
            // Java allows RSA encryption with a private key (PKCS#1 type 1 padding); this stub
            // refuses it.
            if (enc && k.isPrivate) throw new java.security.InvalidKeyException("RSA encryption with a private key is not available here");
            if (!enc && !k.isPrivate)
            {
                // Decrypting with a public key: the PKCS#1 type 1 block of a private-key "signature" operation.
                var p = r.ExportParameters(false);
                var m = global::System.Numerics.BigInteger.ModPow(new global::System.Numerics.BigInteger(data, true, true), new global::System.Numerics.BigInteger(p.Exponent, true, true), new global::System.Numerics.BigInteger(p.Modulus, true, true));
                byte[] block = m.ToByteArray(true, true);
                int i = 0;
                if (block.Length > 0 && block[0] == 1) { i = 1; while (i < block.Length && block[i] == 0xFF) i++; if (i < block.Length && block[i] == 0) i++; }
                else throw new BadPaddingException("Decryption error");
                return block[i..];
            }
            try { return enc ? r.Encrypt(data, pad) : r.Decrypt(data, pad); }
            catch (SC.CryptographicException e) { throw new BadPaddingException(e.Message); }
        }
        public override string toString() => "Cipher." + transformation;
    }

    public partial class Mac : java.lang.Object, java.lang.Cloneable.__Interface
    {
        private readonly string algorithm;
        private SC.IncrementalHash h;
        private Mac(string algorithm) { this.algorithm = algorithm; }
        public static Mac getInstance(string algorithm)
        {
            string a = algorithm.ToUpperInvariant();
            if (!a.StartsWith("HMAC")) throw new java.security.NoSuchAlgorithmException("Algorithm " + algorithm + " not available");
            java.security.MessageDigest.hashName(a.Substring(4));
            return new Mac(algorithm);
        }
        public string getAlgorithm() => algorithm;
        public void init(java.security.Key key) { h = SC.IncrementalHash.CreateHMAC(java.security.MessageDigest.hashName(algorithm.Substring(4)), key.getEncoded()); }
        public void init(java.security.Key key, java.security.spec.AlgorithmParameterSpec p) => init(key);
        private SC.IncrementalHash mac() => h ?? throw new java.lang.IllegalStateException("MAC not initialized");
        public void update(byte input) => mac().AppendData(new[] { input });
        public void update(byte[] input) => mac().AppendData(input);
        public void update(byte[] input, int offset, int len) => mac().AppendData(input, offset, len);
        public byte[] doFinal() => mac().GetHashAndReset();
        public byte[] doFinal(byte[] input) { update(input); return doFinal(); }
        public void reset() => mac().GetHashAndReset();
        /// <summary>
        /// Java answers getMacLength before init; here it throws IllegalStateException until init
        /// has set the hash.
        /// </summary>
        public int getMacLength() => mac().HashLengthInBytes;
    }

    public partial class SecretKeyFactory : java.lang.Object
    {
        private readonly string algorithm;
        private SecretKeyFactory(string algorithm) { this.algorithm = algorithm; }
        public static SecretKeyFactory getInstance(string algorithm)
        {
            string a = algorithm.ToUpperInvariant();
            if (!a.StartsWith("PBKDF2WITHHMAC") && a != "AES" && a != "DES" && a != "DESEDE") throw new java.security.NoSuchAlgorithmException(algorithm + " SecretKeyFactory not available");
            return new SecretKeyFactory(algorithm);
        }
        public string getAlgorithm() => algorithm;
        public SecretKey generateSecret(java.security.spec.KeySpec keySpec)
        {
            if (keySpec is javax.crypto.spec.PBEKeySpec p && algorithm.ToUpperInvariant().StartsWith("PBKDF2WITHHMAC"))
            {
                var hash = java.security.MessageDigest.hashName(algorithm.Substring(14));
                byte[] pw = global::System.Text.Encoding.UTF8.GetBytes(p.getPassword());
                // A key length of 0, which the one- and three-argument PBEKeySpec constructors
                // leave, derives an empty key here, whereas Java's PBKDF2 factory throws
                // InvalidKeySpecException.
                byte[] k = SC.Rfc2898DeriveBytes.Pbkdf2(pw, p.getSalt(), p.getIterationCount(), hash, p.getKeyLength() / 8);
                return new javax.crypto.spec.SecretKeySpec(k, algorithm);
            }
            if (keySpec is javax.crypto.spec.SecretKeySpec s) return s;
            throw new java.security.spec.InvalidKeySpecException("Invalid key spec");
        }
    }

    public partial class KeyGenerator : java.lang.Object
    {
        private readonly string algorithm;
        private int bits;
        private KeyGenerator(string algorithm, int bits) { this.algorithm = algorithm; this.bits = bits; }
        public static KeyGenerator getInstance(string algorithm)
        {
            string a = algorithm.ToUpperInvariant();
            int bits = a == "AES" ? 128 : a == "DES" ? 64 : a == "DESEDE" ? 192 : a.StartsWith("HMAC") ? 256 : throw new java.security.NoSuchAlgorithmException(algorithm + " KeyGenerator not available");
            return new KeyGenerator(algorithm, bits);
        }
        public string getAlgorithm() => algorithm;
        /// <summary>
        /// Any size is stored and used as bits / 8 bytes, whereas Java's AES generator throws
        /// InvalidParameterException for sizes other than 128, 192 or 256.
        /// </summary>
        public void init(int keysize) => bits = keysize;
        public void init(int keysize, java.security.SecureRandom random) => bits = keysize;
        public void init(java.security.SecureRandom random) { }
        public SecretKey generateKey() => new javax.crypto.spec.SecretKeySpec(SC.RandomNumberGenerator.GetBytes(bits / 8), algorithm);
    }
}

namespace javax.crypto.spec
{
    public partial class SecretKeySpec : java.lang.Object, java.security.spec.KeySpec, javax.crypto.SecretKey
    {
        private readonly byte[] key; private readonly string algorithm;
        public SecretKeySpec(byte[] key, string algorithm)
        {
            if (key == null || algorithm == null) throw new java.lang.IllegalArgumentException("Missing argument");
            if (key.Length == 0) throw new java.lang.IllegalArgumentException("Empty key");
            this.key = (byte[])key.Clone(); this.algorithm = algorithm;
        }
        public SecretKeySpec(byte[] key, int offset, int len, string algorithm) : this(key[offset..(offset + len)], algorithm) { }
        public string getAlgorithm() => algorithm;
        public string getFormat() => "RAW";
        public byte[] getEncoded() => (byte[])key.Clone();
        public void destroy() { }
        public bool isDestroyed() => false;
        public override bool equals(object o) => o is SecretKeySpec s && string.Equals(s.algorithm, algorithm, global::System.StringComparison.OrdinalIgnoreCase) && java.security.MessageDigest.isEqual(s.key, key);
        public override int hashCode() { int h = 0; for (int i = 1; i < key.Length; i++) h += key[i] * i; return h ^ java.lang.String.instancehelper_hashCode(algorithm.ToLowerInvariant()); }
    }
    public partial class PBEKeySpec : java.lang.Object, java.security.spec.KeySpec
    {
        private char[] password; private readonly byte[] salt; private readonly int iterationCount, keyLength;
        public PBEKeySpec(char[] password) : this(password, null, 0, 0) { }
        public PBEKeySpec(char[] password, byte[] salt, int iterationCount) : this(password, salt, iterationCount, 0) { }
        public PBEKeySpec(char[] password, byte[] salt, int iterationCount, int keyLength)
        {
            this.password = password == null ? new char[0] : (char[])password.Clone();
            // Java throws for a null or empty salt, a non-positive iteration count or a
            // non-positive key length in these constructors; this stub stores any values
            // unchecked.
            this.salt = (byte[])salt?.Clone(); this.iterationCount = iterationCount; this.keyLength = keyLength;
        }
        public char[] getPassword() => password == null ? throw new java.lang.IllegalStateException("password has been cleared") : (char[])password.Clone();
        public byte[] getSalt() => (byte[])salt?.Clone();
        public int getIterationCount() => iterationCount;
        public int getKeyLength() => keyLength;
        public void clearPassword() => password = null;
    }
    public partial class IvParameterSpec : java.lang.Object, java.security.spec.AlgorithmParameterSpec
    {
        private readonly byte[] iv;
        public IvParameterSpec(byte[] iv) : this(iv, 0, iv.Length) { }
        public IvParameterSpec(byte[] iv, int offset, int len) { this.iv = iv[offset..(offset + len)]; }
        public byte[] getIV() => (byte[])iv.Clone();
    }
}
