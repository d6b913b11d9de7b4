/*
 * Holds three variable maps, named global, local and shared, that formula evaluation reaches
 * through the IVariableScopes getters. The copy constructor gives the new instance its own empty
 * global map but reuses the other instance's local and shared map objects. Changes made to those
 * two maps through either instance are therefore visible through both. Java-style serialization
 * goes through the IKVM runtime's writeObject and readObject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;


namespace cytanor.report.formula
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.report.formula.k",
		"java.io.Serializable"
	})]
	public sealed class FormulaScopes : java.lang.Object, IVariableScopes, java.io.Serializable.__Interface, ISerializable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 162, 105, 108, 
			108, 108
		})]
		public FormulaScopes()
		{
			this.globalVariables = new VariableMap();
			this.localScope = new VariableMap();
			this.sharedVariables = new VariableMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 98, 105, 108, 
			109, 109
		})]
		public FormulaScopes(FormulaScopes other)
		{
			// Only the global map is private to the copy. The local and shared maps are assigned
			// by reference, not copied.
			this.globalVariables = new VariableMap();
			this.localScope = other.localScope;
			this.sharedVariables = other.sharedVariables;
		}

		[LineNumberTable(76)]
		public VariableMap GetGlobalVariables()
		{
			return this.globalVariables;
		}

		[LineNumberTable(84)]
		public VariableMap GetLocalScope()
		{
			return this.localScope;
		}

		[LineNumberTable(92)]
		public VariableMap GetSharedVariables()
		{
			return this.sharedVariables;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(FormulaScopes scopes)
		{
			return java.io.Serializable.Cast(scopes);
		}

		[HideFromJava]
		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization fills info from the Java fields; the protected constructor below reads
			// them back the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected FormulaScopes(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private VariableMap globalVariables;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private VariableMap localScope;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private VariableMap sharedVariables;
	}
}
