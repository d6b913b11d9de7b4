/*
 * Holds one remembered login for a client. The constructor reads the request's User-Agent header
 * into an OS and a browser, stamps the current time, and takes the client ID and token from a
 * string array, keeping only a hash of the token. Equality compares the client ID and the token
 * hash. hashCode uses the client ID alone, so equal sessions always share a hash code.
 */
#nullable disable
using cytanor.annotations;
using cytanor.http.utils;
using cytanor.lib.core;
using cytanor.lib.util;
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.servlet.http;
using System.Runtime.CompilerServices;

namespace cytanor.authentication.stayloggedin
{
  [JsonData(new object[] {(byte) 64, "Lcom/solrivik/annotations/JsonData;"})]
  [SourceFile("StayLoggedInSession.java")]
  public class StayLoggedInSession : Object
  {
    private Browser browser;
    private OS os;
    private long lastUse;
    private string provider;
    private string clientID;
    private string hashToken;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 131, 162, 105, 114, 109, 109, 108, 104, 106, 116, 109, 109, 109, 109})]
    public StayLoggedInSession([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] HttpServletRequest request, string loginProvider, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] string[] triple)
    {
      UserAgent userAgent = new UserAgent(request.getHeader("User-Agent"));
      this.os = userAgent.os;
      this.browser = userAgent.browser;
      this.lastUse = java.lang.System.currentTimeMillis();
      this.provider = loginProvider;
      // Index 0 of triple is never read here: index 1 is the client ID and index 2 is the raw
      // token, so the array needs at least three entries or this line or the next throws.
      this.clientID = triple[1];
      string token = triple[2];
      // Only the hashed form is kept; the plain token is stored in no field.
      this.hashToken = PasswordHashing.hash(token.ToCharArray());
      // These checks run after every field is assigned, so a null OS, browser, provider or client
      // ID throws a NullPointerException and no session is built; hashToken is not checked here.
      Objects.requireNonNull(this.os);
      Objects.requireNonNull(this.browser);
      Objects.requireNonNull(this.provider);
      Objects.requireNonNull(this.clientID);
    }

    [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
    [LineNumberTable(104)]
    public virtual Browser getBrowser() => this.browser;

    [LineNumberTable(67)]
    public virtual string getClientID() => this.clientID;

    [LineNumberTable(85)]
    public virtual string getHashToken() => this.hashToken;

    [LineNumberTable(76)]
    public virtual long getLastUse() => this.lastUse;

    [LineNumberTable(112)]
    public virtual OS getOS() => this.os;

    [LineNumberTable(95)]
    [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
    public virtual string getProvider() => this.provider;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 133, 66, 137})]
    private StayLoggedInSession()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(121)]
    public override int hashCode() => java.lang.String.instancehelper_hashCode(this.clientID);

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 110, 98, 101, 131, 114, 131, 104})]
    public override bool equals(object obj)
    {
      if (obj == this)
        return true;
      // Runtime types must match exactly, so an instance of a subclass never equals an instance of
      // this class.
      if (obj == null || this.GetType() != obj.GetType())
        return false;
      StayLoggedInSession loggedInSession1 = (StayLoggedInSession) obj;
      return Objects.equals(this.clientID, loggedInSession1.clientID) && Objects.equals(this.hashToken, loggedInSession1.hashToken);
    }
  }
}
