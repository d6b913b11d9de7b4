/*
 * Resolves identifier tokens in a formula to variable nodes. It keeps a per-resolver map of names
 * declared through CreateReference, and ResolveIdentifier looks plain references up in that map
 * later. CreateReference finds or creates a VariableNode in one of three variable maps chosen by a
 * scope code, and checks it against earlier declarations for matching scope and type code. It then
 * links the node to the current formula field, passes it to the profile checker and records it by
 * name. When the engine reports caching, both lookup methods return a SymbolNode carrying the
 * type, name and scope instead of the stored node.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.i18n;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.concurrent.locks;

namespace cytanor.report.formula.parser
{
	[SourceFile("SourceFile")]
	public class IdentifierResolver : Object
	{
		[LineNumberTable(new byte[] {
			159, 130, 162, 233, 56, 236, 73, 104, 114, 100,
			141, 168, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IdentifierResolver(FormulaEngine environment, FormulaNodeBuilder functionFactory, cytanor.report.formula.parser.profiles.ProfileChecker profile)
		{
			this.environment = environment;
			// A null profile is replaced by the registry's default instance, which CreateReference
			// later hands each variable to.
			this.profile = ((profile == null) ? cytanor.report.formula.parser.profiles.ProfileRegistry.DefaultProfileInstance : profile);
			if (functionFactory == null)
			{
				ExceptionFactory.EmptyArgumentException("functionFactory", null);
			}
			this.functionFactory = functionFactory;
			// The engine's local variables are cleared here, so each resolver starts with an empty
			// default-scope map for CreateReference to fill.
			environment.clearLocalVariables();
		}

		[LineNumberTable(new byte[] {
			159, 117, 130, 104
		})]
		public virtual void SetListener(FormulaTokenizer listener)
		{
			this.listener = listener;
		}

		[LineNumberTable(new byte[] {
			159, 119, 130, 104
		})]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;)V")]
		public virtual void SetTokens(List list)
		{
			this.tokens = list;
		}

		[LineNumberTable(86)]
		[Signature("()Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;")]
		public virtual List GetTokens()
		{
			return this.tokens;
		}

		[LineNumberTable(78)]
		public virtual FormulaEngine GetEnvironment()
		{
			return this.environment;
		}

		[LineNumberTable(363)]
		public virtual FormulaNodeBuilder GetFunctionFactory()
		{
			return this.functionFactory;
		}

		[LineNumberTable(371)]
		public virtual cytanor.report.formula.parser.profiles.ProfileChecker GetProfile()
		{
			return this.profile;
		}

		[LineNumberTable(110)]
		public virtual FormulaTokenizer GetListener()
		{
			return this.listener;
		}

		[LineNumberTable(new byte[] {
			159, 60, 65, 67, 105, byte.MaxValue, 3, 69, 100, 138,
			173, 115, 100, 110, 156, 163, 121, 159, 3, 121, 159, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.parser.FormulaParserException"
		})]
		public virtual cytanor.report.formula.ast.IAstNode2 ResolveIdentifier(Token token, bool caseSensitive)
		{
			// declaredVariables is created only by CreateReference, so resolving a name before any
			// reference exists fails with the same error code used for names that are not found.
			if (this.declaredVariables == null)
			{
				throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fiv, false, token, new object[]
				{
					token.GetText()
				}));
			}
			string key;
			// The key is lowercased unless caseSensitive is set, whereas CreateReference
			// lowercases unless allowTranslation is set.
			if (caseSensitive)
			{
				key = token.GetText();
			}
			else
			{
				key = String.instancehelper_toLowerCase(token.GetText());
			}
			cytanor.report.formula.ast.VariableNode variable = (cytanor.report.formula.ast.VariableNode)this.declaredVariables.get(key);
			if (variable != null)
			{
				if (this.environment.IsCached())
				{
					return new SymbolNode(variable.getValueType(this.environment), key, variable.getScope());
				}
				return variable;
			}
			else
			{
				// A name absent from this resolver's declarations but present in the global or
				// local-scope maps gets its own error code. This separates an existing variable
				// that was never declared here from an unknown name, and the global map is checked
				// first.
				if (this.environment.GetSettings().GetGlobalVariables().get(key) != null)
				{
					throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fit, false, token, new object[]
					{
						token.GetText()
					}));
				}
				if (this.environment.GetSettings().GetLocalScope().get(key) != null)
				{
					throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fiu, false, token, new object[]
					{
						token.GetText()
					}));
				}
				throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fiv, false, token, new object[]
				{
					token.GetText()
				}));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 65, 76, 100, 140, 175, 100, 155, 100,
			131, 100, 131, 100, 131, 196, 138, 100, 171, 100,
			171, 131, 155, 115, 131, 115, 131, 206, 108, 117,
			104, 100, 159, 5, 108, 191, 5, 114, 159, 5,
			126, 99, 253, 71, 99, 175, 154, byte.MaxValue,
			49, 70, 227, 60, 99, 106, 206, 104, 111, 101,
			176, 191, 3, 3, 99, 157, 171, 110, 117, 176,
			142, 105, 140, 145, 110, 110, 111, 132
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		public virtual cytanor.report.formula.ast.IAstNode2 CreateReference(int scope, int valueType, bool caseSensitive, Evaluable value, bool declareVariableOnEval, Token token, bool formulaFunction, bool allowTranslation)
		{
			string text;
			if (allowTranslation)
			{
				text = token.GetText();
			}
			else
			{
				text = String.instancehelper_toLowerCase(token.GetText());
			}
			int scope2;
			// Scope code 600 becomes stored scope 2 and 601 becomes 1, while 602 or any other
			// value becomes 0. The second switch below picks the matching variable map.
			switch (scope)
			{
			case 600:
				scope2 = 2;
				break;
			case 601:
				scope2 = 1;
				break;
			case 602:
				scope2 = 0;
				break;
			default:
				scope2 = 0;
				break;
			}
			// The type code combines the mapped base type with flags: 128 when the variable is
			// declared on evaluation and 256 when it is case-sensitive. For valueType 611 with
			// both flags set, MapTypeCode gives 6, so the result is 6 + 128 + 256 = 390.
			int num2 = this.MapTypeCode(valueType);
			if (declareVariableOnEval)
			{
				num2 += 128;
			}
			if (caseSensitive)
			{
				num2 += 256;
			}
			VariableMap variableScope;
			switch (scope)
			{
			case 600:
				variableScope = this.environment.GetSettings().GetLocalScope();
				break;
			case 601:
				variableScope = this.environment.GetSettings().GetGlobalVariables();
				break;
			default:
				variableScope = this.environment.getLocalVariables();
				break;
			}
			if (this.declaredVariables != null)
			{
				// A name already declared in this resolver must match the new request. Redeclaring
				// it as a formula function, or with a different scope or type code, is an error.
				// Otherwise the earlier node is returned as is, even when the engine is cached,
				// and it is not registered again.
				cytanor.report.formula.ast.VariableNode existing = (cytanor.report.formula.ast.VariableNode)this.declaredVariables.get(text);
				if (existing != null)
				{
					if (formulaFunction)
					{
						throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fiq, false, token, new object[]
						{
							token.GetText()
						}));
					}
					if (existing.getScope() != scope2)
					{
						throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fir, false, token, new object[]
						{
							token.GetText()
						}));
					}
					try
					{
						if (existing.getValueType(this.environment) != num2)
						{
							throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fis, false, token, new object[]
							{
								token.GetText()
							}));
						}
						return existing;
					}
					catch (ReportException ex)
					{
						// Failures while reading the type are rethrown as parser errors tied to
						// the token, keeping the original message and error code.
						throw Throwable.__unmap__(FormulaParserException.create(Throwable.instancehelper_getMessage(ex), false, token, ex.getErrorCode()));
					}
				}
			}
			cytanor.report.formula.ast.VariableNode variable = this.FindVariable(text, variableScope, num2);
			try
			{
				// A type code of 0 skips this check. A mismatch is reported with the token text
				// and the name of the first formula field linked to the variable.
				if (variable != null && num2 != 0 && variable.getValueType(this.environment) != num2)
				{
					throw Throwable.__unmap__(FormulaParserException.create(ReportErrorCode.fjd, false, token, new object[]
					{
						token.GetText(),
						((FormulaField)variable.GetFormulaFields().get(0)).getName()
					}));
				}
			}
			catch (ReportException ex)
			{
				// Only parser errors leave this block; any other ReportException from reading the
				// type leaves the found variable in use.
				if (ex is FormulaParserException)
				{
					throw;
				}
			}
			if (variable == null)
			{
				// A new variable receives the optional initial Evaluable and is evaluated once
				// before it is added. An evaluation failure therefore aborts the declaration and
				// leaves the scope map unchanged.
				variable = new cytanor.report.formula.ast.VariableNode(num2, text, caseSensitive, scope2);
				if (value != null)
				{
					variable.SetNodeEvaluable(value, this.environment);
				}
				try
				{
					variable.Evaluate2(this.environment);
				}
				catch (ReportException ex)
				{
					throw Throwable.__unmap__(FormulaParserException.create(Throwable.instancehelper_getMessage(ex), false, token, ex.getErrorCode()));
				}
				variableScope.AddVariable(variable);
			}
			FormulaField formulaField = this.environment.GetFormulaField();
			// Each formula field that references the variable is recorded once. FindVariable uses
			// this list to decide whether a variable with a different type can be dropped.
			if (formulaField != null && !variable.GetFormulaFields().contains(formulaField))
			{
				variable.GetFormulaFields().add(formulaField);
			}
			this.GetProfile().VisitVariable(variable);
			// The declaration map is created on first use, and from then on ResolveIdentifier can
			// find names in it.
			if (this.declaredVariables == null)
			{
				this.declaredVariables = new HashMap();
			}
			this.declaredVariables.put(text, variable);
			// With caching on, a new SymbolNode placed at the token's position is returned instead
			// of the VariableNode stored in the scope map.
			if (this.environment.IsCached())
			{
				SymbolNode node = new SymbolNode(num2, text, scope2);
				node.setPosition(token.getPosition());
				return node;
			}
			return variable;
		}

		[LineNumberTable(382)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNestingLevel()
		{
			return this.environment.GetDepth();
		}

		[LineNumberTable(new byte[]
		{
			159, 74, 98, 99, 159, 12, 99, 131, 100, 131,
			99, 131, 100, 131, 100, 131, 100, 131, 163
		})]
		public virtual int MapTypeCode(int n)
		{
			// Codes 610 to 616 map to base type codes, and any other input gives 0.
			// CreateReference treats 0 as no type requirement when it checks a found variable.
			int result = 0;
			switch (n)
			{
			case 610:
				result = 11;
				break;
			case 611:
				result = 6;
				break;
			case 612:
				result = 7;
				break;
			case 613:
				result = 9;
				break;
			case 614:
				result = 10;
				break;
			case 615:
				result = 15;
				break;
			case 616:
				result = 8;
				break;
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 110, 161, 70 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		public virtual cytanor.report.formula.ast.IAstNode2 CreateReferenceWithDefaults(int scope, int valueType, bool caseSensitive, Evaluable value, bool declareVariableOnEval, Token token)
		{
			// Passes false for formulaFunction and allowTranslation, so the name is always
			// lowercased and redeclaring it as a formula function is not rejected.
			return this.CreateReference(scope, valueType, caseSensitive, value, declareVariableOnEval, token, false, false);
		}

		[LineNumberTable(new byte[]
		{
			159, 65, 130, 110, 123, 105, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private cytanor.report.formula.ast.VariableNode FindVariable(string name, VariableMap variableScope, int valueType)
		{
			// A variable that no formula field references and whose type differs from the
			// requested code is removed, so the caller creates a replacement. A referenced
			// variable is returned even with a different type, and CreateReference then checks the
			// mismatch.
			cytanor.report.formula.ast.VariableNode variable = (cytanor.report.formula.ast.VariableNode)variableScope.get(name);
			if (variable != null && variable.GetFormulaFields().size() == 0 && variable.getValueType(null) != valueType)
			{
				variableScope.remove(name);
				variable = null;
			}
			return variable;
		}

		private FormulaEngine environment;

		private FormulaNodeBuilder functionFactory;

		/// <summary>
		/// Names declared through CreateReference in this resolver, keyed by the same text used
		/// there; this map is null until the first declaration.
		/// </summary>
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/report/formula/ast/x;>;")]
		private HashMap declaredVariables;

		[Signature("Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;")]
		private List tokens;

		private FormulaTokenizer listener;

		private cytanor.report.formula.parser.profiles.ProfileChecker profile;
	}
}
