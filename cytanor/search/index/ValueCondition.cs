/*
 * Holds one operand and one search operator, and tests a Comparable against them. OperatorMapping
 * turns each operator's enum ordinal into a fixed code from 1 to 11, and both the constructor and
 * matches switch on that code. The constructor rejects the three equality-style operators and
 * stores StartsWith and Contains operands as their toString text. matches applies string tests
 * only to exact String inputs, compares ordered operators through compareTo, and reads the between
 * operators' operand as a two-element bounds array. Equality and hash use the operand and operator
 * together.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.search.command;
using java.lang;
using javax.annotation;

namespace cytanor.search.index
{
  [SourceFile("SourceFile")]
  internal class ValueCondition : Object
  {
    /// <summary>
    /// A string for StartsWith and Contains. For BETWEEN and NOT_BETWEEN, matches reads it as an
    /// object array holding [low, high]. For the other operators it is compared directly through
    /// compareTo.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private object value;
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private SearchCondition.SearchTermOperator termOperator;

    /// <summary>
    /// EQUALS, KEY_EQUALS and IN are rejected, so an instance never carries them.
    /// </summary>
    [LineNumberTable(new byte[] {159, 137, 162, 105, byte.MaxValue, 11, 69, 172, 137, 104, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ValueCondition([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] object obj, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] SearchCondition.SearchTermOperator scsto)
    {
      // An operator with no filled slot in the mapping reads code 0, matches no case, and keeps
      // obj unchanged.
      switch (ValueCondition.OperatorMapping.ordinals[scsto.ordinal()])
      {
        case 1:
        case 2:
        case 3:
          throw new IllegalArgumentException();
        case 4:
        case 5:
          // The operand becomes text, so an Integer 12 is stored as "12" and later tested with
          // startsWith or contains against string inputs.
          obj = Object.instancehelper_toString(obj);
          break;
      }
      this.value = obj;
      this.termOperator = scsto;
    }

    [LineNumberTable(new byte[] {159, 131, 98, 159, 31, 119, 218, 119, 223, 11, 148, 145, 145, 148, 114, 158, 114, 158})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal virtual bool matches([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] System.IComparable c)
    {
      switch (ValueCondition.OperatorMapping.ordinals[this.termOperator.ordinal()])
      {
        case 4:
          // The exact type check means only String inputs are tested. Any other Comparable breaks
          // out and returns false; for example, operand "ab" matches "abc" but never the integer
          // 5.
          if (c.GetType() == typeof (string))
            return String.instancehelper_startsWith((string) c, (string) this.value);
          break;
        case 5:
          if (c.GetType() == typeof (string))
          {
            string str = (string) c;
            object part = (string) this.value;
            return String.instancehelper_contains(str, CharSequence.Cast(part));
          }
          break;
        case 6:
          // c.compareTo(operand) >= 0 means c is at least the operand; c = 7 against 5 gives a
          // positive result, so this returns true.
          return Comparable.__Helper.compareTo(c, this.value) >= 0;
        case 7:
          return Comparable.__Helper.compareTo(c, this.value) > 0;
        case 8:
          return Comparable.__Helper.compareTo(c, this.value) < 0;
        case 9:
          return Comparable.__Helper.compareTo(c, this.value) <= 0;
        case 10:
          object[] objArray1 = (object[]) this.value;
          // Both bounds are inclusive: with [3, 7], c = 3 and c = 7 match and c = 8 does not.
          return Comparable.__Helper.compareTo(c, objArray1[0]) >= 0 && Comparable.__Helper.compareTo(c, objArray1[1]) <= 0;
        case 11:
          object[] objArray2 = (object[]) this.value;
          // This is the exact complement of BETWEEN: with [3, 7], c = 2 or 8 matches, while c = 3
          // through 7 does not.
          return Comparable.__Helper.compareTo(c, objArray2[0]) < 0 || Comparable.__Helper.compareTo(c, objArray2[1]) > 0;
      }
      // Reached by StartsWith or Contains on a non-String input and by any operator whose code is
      // 0.
      return false;
    }

    [LineNumberTable(79)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int hashCode() => Object.instancehelper_hashCode(this.value) * 31 + this.termOperator.hashCode();

    [LineNumberTable(new byte[] {159, 121, 162, 101, 131, 100, 131, 111, 131, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool equals(object obj)
    {
      if (this == obj)
        return true;
      // An exact runtime class match is required, so an instance of a subclass never equals a
      // base-class instance.
      if (obj == null || this.GetType() != obj.GetType())
        return false;
      ValueCondition other = (ValueCondition) obj;
      return this.termOperator == other.termOperator && Object.instancehelper_equals(this.value, other.value);
    }

    [SpecialName]
    [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
    [EnclosingMethod(null, null, null)]
    [Modifiers(Modifiers.Super | Modifiers.Synthetic)]
    internal class OperatorMapping : Object
    {
      [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
      internal static int[] ordinals;

      [LineNumberTable(24)]
      static OperatorMapping()
      {
        // The array is sized to the enum's current constant count, so every ordinal is a valid
        // index.
        ValueCondition.OperatorMapping.ordinals = new int[SearchCondition.SearchTermOperator.values().Length];
        try
        {
          // If the enum has no such constant at runtime, NoSuchFieldError leaves this slot at 0
          // and the remaining slots are still filled. Any other exception is rethrown.
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.Equals.ordinal()] = 1;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.KeyEquals.ordinal()] = 2;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.IN.ordinal()] = 3;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.StartsWith.ordinal()] = 4;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.Contains.ordinal()] = 5;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.GE.ordinal()] = 6;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.GT.ordinal()] = 7;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.LT.ordinal()] = 8;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.LE.ordinal()] = 9;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.BETWEEN.ordinal()] = 10;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
        try
        {
          ValueCondition.OperatorMapping.ordinals[SearchCondition.SearchTermOperator.NOT_BETWEEN.ordinal()] = 11;
        }
        catch (System.Exception ex)
        {
          NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
          if (noSuchFieldError == null)
            throw;
        }
      }

      internal OperatorMapping()
      {
      }
    }
  }
}
