/*
 * Supplies a list of TakeoutData for a user, together with a priority.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using cytanor.id;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using javax.annotation;

namespace cytanor.usersandgroups.api.takeout
{
  [SourceFile("SourceFile")]
  public interface TakeoutDataProvider
  {
    /// <summary>
    /// Both userId and the returned list are annotated Nullable, so implementations accept null and
    /// callers check for a null result.
    /// </summary>
    [Signature("(Lcom/solrivik/id/GUID;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutData;>;")]
    [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})]
    List getTakeoutData([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] GUID userId);

    int getPriority();
  }
}
