using System;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.api.ui.fields.values;
using cytanor.usersandgroups.api.groups;

namespace cytanor.usersandgroups.api
{
  /// <summary>
  /// Lets plugins adjust field values before user and group fields are shown or stored; the maps
  /// are changed in place.
  /// </summary>
  public interface FieldValueModifier
  {
    /// <summary>
    /// modifies the UserFieldValues. use stringListFromCommaSeparatedList(String commaSeparatedString) to create a ListFieldValue from a comma
    /// separated string.
    /// </summary>
    /// <param name="userAccount">the selected user account</param>
    /// <param name="fieldValues"> the Map of UserFieldValues</param>
    void modifyUserFieldValues(UserAccount userAccount, java.util.Map/* <String, FieldValue> */ fieldValues);

    /// <summary>
    /// modifies the GroupFieldValues. use stringListFromCommaSeparatedList(String commaSeparatedString) to create a ListFieldValue from a comma
    /// separated string.
    /// </summary>
    /// <param name="group">the selected group</param>
    /// <param name="fieldValues">the Map of GroupFieldValues</param>
    void modifyGroupFieldValues(UserGroupInfo group, java.util.Map/* <String, FieldValue> */ fieldValues);
  }
}
