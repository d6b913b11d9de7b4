/*
 * Builds the account's data-export entry for remembered logins. It fetches the account's sessions
 * and formats each one's last use as a date and time in the thread's locale. Where a matching
 * authentication description exists, it swaps the provider's internal name for its display name.
 * It then adds one text entry per session, titled with the OS display name. The entries go into
 * one TakeoutData under a translated heading, or null is returned when the account has no
 * sessions.
 */
#nullable disable
using cytanor.authentication.@base;
using cytanor.http.servlet;
using cytanor.id;
using cytanor.usersandgroups.api.takeout;
using IKVM.Attributes;
using java.lang;
using java.text;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.authentication.stayloggedin
{
  [SourceFile("StayLoggedInTakeoutDataProvider.java")]
  public class StayLoggedInTakeoutDataProvider : Object, TakeoutDataProvider
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(23)]
    public StayLoggedInTakeoutDataProvider()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("(Lcom/solrivik/id/GUID;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutData;>;")]
    [LineNumberTable(new byte[] {159, 135, 130, 136, 110, 135, 103, 127, 4, 111, 106, 127, 1, 113, 138, 99, 127, 54, 159, 0, 102, 105, 131})]
    public virtual List getTakeoutData(GUID accountID)
    {
      List sessions = StayLoggedInHandler.getSessions(accountID);
      // Style 3 is DateFormat.SHORT, so both the date and the time use the compact form for the
      // locale.
      DateFormat dateTimeInstance = DateFormat.getDateTimeInstance(3, 3, ClientLocale.getThreadLocale());
      List descriptions = cytanor.authentication.@base.LoginManager.getAllAuthenticationDescriptions();
      ArrayList arrayList = new ArrayList();
      Iterator enumerator = sessions.iterator();
      while (enumerator.hasNext())
      {
        StayLoggedInSession loggedInSession = (StayLoggedInSession) enumerator.next();
        string displayName = loggedInSession.getOS().getDisplayName();
        string provider = loggedInSession.getProvider();
        Iterator descriptionIterator = descriptions.iterator();
        while (descriptionIterator.hasNext())
        {
          AuthenticationDescription description = (AuthenticationDescription) descriptionIterator.next();
          // The inner loop does not stop at a match, so if several descriptions share a name the
          // last one's display name is used. With no match, the raw provider name stays.
          if (Objects.equals(provider, description.getName()))
            provider = description.getDisplayName();
        }
        // Joins last use, provider and browser name with ", " into the single line of text for
        // this session.
        string str = new StringBuilder().append(dateTimeInstance.format(new Date(loggedInSession.getLastUse()))).append(", ").append(provider).append(", ").append(loggedInSession.getBrowser().getDisplayName()).toString();
        TextTakeoutDataEntry textTakeoutDataEntry = new TextTakeoutDataEntry(displayName, new string[1]
        {
          str
        });
        arrayList.add(textTakeoutDataEntry);
      }
      return !((List) arrayList).isEmpty() ? Collections.singletonList(new TakeoutData(LoginApiAccessor.I18N.getMsg("takeout.sessions", new object[0]), null, arrayList, 42)) : null;
    }

    [LineNumberTable(59)]
    public virtual int getPriority() => 42;
  }
}
