/*
 * Produces CertificateInfo for a given Engine; its single method takes no other input.
 */
using cytanor.report;
using cytanor.report.certificate;
using IKVM.Attributes;
using Object=System.Object;

namespace cytanor.report.certificate {
[SourceFile("SourceFile")]
public interface CertificateInfoFactory {
CertificateInfo getCertificateInfo(Engine e);
}
}
