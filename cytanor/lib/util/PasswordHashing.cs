/*
 * Creates and verifies password tokens. hash derives a PBKDF2 key from the password and a random
 * salt, stores algorithm, salt, key, iteration count and key size as JSON, and Base64-encodes the
 * whole JSON. isMatching decodes a token, rebuilds the key from the stored settings and compares
 * it, and also accepts a token that is just a Base64 MD5 digest of the password. The two methods
 * agree only through the JSON field names algo, salt, hash, count and size.
 */
namespace cytanor.lib.util
{
    using System;
    using global::System.Runtime.CompilerServices;
    
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class PasswordHashing : global::java.lang.Object
    {
        private const string DEFAULT_ALGORITHM = "PBKDF2WithHmacSHA1";
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isMatching(string token, char[] password)
        {
            // A null token or password never matches; an empty decoded token is rejected just
            // below.
            if (token == null || password == null)
            {
                return false;
            }
            global::java.util.Base64.Decoder decoder = global::java.util.Base64.getDecoder();
            byte[] decoded = decoder.decode(token);
            if (decoded.Length <= 0)
            {
                return false;
            }
            try
            {
                // Bytes 123 and 125 are the characters { and }, so a decoded token wrapped in
                // braces is read as a JSON settings object; anything else is treated as a raw
                // digest.
                if (decoded[0] == 123 && decoded[decoded.Length - 1] == 125)
                {
                    global::java.util.HashMap settings = (global::java.util.HashMap)new global::cytanor.lib.json.Json().fromJson(new global::cytanor.lib.io.FastByteArrayInputStream(decoded), global::ikvm.@internal.ClassLiteral<global::java.util.HashMap>.Value);
                    string algorithm = (string)settings.get("algo");
                    byte[] salt = decoder.decode((string)settings.get("salt"));
                    byte[] expected = decoder.decode((string)settings.get("hash"));
                    int count = ((global::java.lang.Integer)settings.get("count")).intValue();
                    int size = ((global::java.lang.Integer)settings.get("size")).intValue();
                    // Uses the stored algorithm, count and size rather than the current defaults,
                    // so tokens made with other parameters still verify.
                    global::javax.crypto.spec.PBEKeySpec spec = new global::javax.crypto.spec.PBEKeySpec(password, salt, count, size);
                    global::javax.crypto.SecretKeyFactory factory = global::javax.crypto.SecretKeyFactory.getInstance(algorithm);
                    byte[] actual = factory.generateSecret(spec).getEncoded();
                    return global::java.util.Arrays.equals(expected, actual);
                }
                global::java.security.MessageDigest digest = global::java.security.MessageDigest.getInstance("MD5");
                digest.update(global::java.lang.String.instancehelper_getBytes(new string(password), global::java.nio.charset.StandardCharsets.UTF_8));
                // Non-JSON path: the password's UTF-8 bytes are digested with MD5 and compared
                // with the whole decoded token.
                return global::java.util.Arrays.equals(decoded, digest.digest());
            }
            catch (global::System.Exception ex)
            {
                // Java exceptions such as an unknown algorithm, a missing field or a failed cast
                // are logged and end in false; errors that do not map to a Java exception are
                // rethrown.
                global::java.lang.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                global::cytanor.logging.LogManager.getApplicationLogger().error(error);
            }
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string hash([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"})] char[] password)
        {
            // Padding is omitted; the basic decoder used by isMatching accepts unpadded input.
            global::java.util.Base64.Encoder encoder = global::java.util.Base64.getEncoder().withoutPadding();
            byte[] salt = new byte[16];
            new global::java.security.SecureRandom().nextBytes(salt);
            string algorithm = DEFAULT_ALGORITHM;
            // run a costly calc to hinder brute force attacks, see https://en.wikipedia.org/wiki/PBKDF2#Purpose_and_operation
            int count = 65536;
            // Key length in bits, so the derived hash is 16 bytes.
            int size = 128;
            try
            {
                global::javax.crypto.spec.PBEKeySpec spec = new global::javax.crypto.spec.PBEKeySpec(password, salt, count, size);
                global::javax.crypto.SecretKeyFactory factory = global::javax.crypto.SecretKeyFactory.getInstance(DEFAULT_ALGORITHM);
                byte[] hashBytes = factory.generateSecret(spec).getEncoded();
                // The settings travel inside the token so that isMatching can repeat exactly this
                // derivation later.
                global::java.util.HashMap settings = new global::java.util.HashMap();
                settings.put("algo", algorithm);
                settings.put("salt", encoder.encodeToString(salt));
                settings.put("hash", encoder.encodeToString(hashBytes));
                settings.put("count", global::java.lang.Integer.valueOf(count));
                settings.put("size", global::java.lang.Integer.valueOf(size));
                global::cytanor.lib.io.FastByteArrayOutputStream output = new global::cytanor.lib.io.FastByteArrayOutputStream();
                new global::cytanor.lib.json.Json().toJson(settings, output);
                return encoder.encodeToString(output.toByteArray());
            }
            catch (global::System.Exception ex)
            {
                global::java.lang.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                // Failures such as an unavailable algorithm are handed to ErrorCode.throwAny
                // rather than being logged.
                global::cytanor.error.ErrorCode.throwAny(error);
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PasswordHashing()
        {
        }
    }
}
