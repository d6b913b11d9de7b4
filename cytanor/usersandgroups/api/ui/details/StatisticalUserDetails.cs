/*
 * Reports a maximum number, a category title, maximum and current category counts, and an active
 * flag.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.details
{
  [SourceFile("SourceFile")]
  public interface StatisticalUserDetails
  {
    int getMaximumNumber();

    string getAdditionalCategoryTitle();

    int getMaxCategoryNumber();

    int getCategoryCount();

    bool isActive();
  }
}
