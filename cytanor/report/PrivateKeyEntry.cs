/*
 * Holds a private key together with its certificate and certificate chain, as handed to the
 * internal constructor, and returns each through a getter. Nothing is checked or copied: the
 * getters return the stored references, so a caller that changes the chain array changes it here
 * too.
 */
using java.security;

namespace cytanor.report {

    public class PrivateKeyEntry : java.lang.Object {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PrivateKeyEntry(PrivateKey key, java.security.cert.Certificate cert, java.security.cert.Certificate[] chain) {
            privateKey = key;
            certificate = cert;
            certificateChain = chain;
        }
        
        public virtual java.security.cert.Certificate getCertificate()
        {
            return certificate;
        }
        
        public virtual PrivateKey GetPrivateKey()
        {
            return privateKey;
        }
        
        public virtual java.security.cert.Certificate[] GetCertificateChain()
        {
            return certificateChain;
        }

        private PrivateKey privateKey;
        private java.security.cert.Certificate certificate;
        private java.security.cert.Certificate[] certificateChain;
    }
}
