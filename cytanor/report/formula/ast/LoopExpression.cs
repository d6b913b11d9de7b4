using System;
using System.Runtime.Serialization;
using cytanor.report.database.sql;
using cytanor.report.formula.number;
using cytanor.report.i18n;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// Contains an Evaluable to get loop iterations count
	/// </summary>
	[Serializable]
	public class LoopExpression : AstNode, java.io.Serializable.__Interface
	{
		private readonly LoopKind kind;

		private Evaluable condition;
		private Evaluable body;
		private Evaluable start;
		private Evaluable end;
		private Evaluable step;
		private IAstNode2 counter;
		private bool exitRequested;
		private int loopForm;
		private SourceSpan position;

		/// <param name="kind">DO, WHILE or FOR</param>
		/// <param name="pos">position of the element</param>
		public LoopExpression(LoopKind kind, SourceSpan pos) : base(pos)
		{
			loopForm = -1;
			this.kind = kind;
			exitRequested = false;
		}

		/// <summary>
		/// Evaluates the given evaluable as a number, uses the default value if there is no number.
		/// </summary>
		/// <exception cref="cytanor.report.ReportException">when a runtime exception occurs</exception>
		private FormulaNumber EvaluateNumber(Evaluable evaluable, double defaultValue, IFormulaRuntimeContext formula)
		{
			object value = evaluable == null ? null : FormulaBuiltins.EvaluateWithDebug(evaluable, FormulaBuiltins.ResolvePosition(evaluable, getPosition()), 6, formula);
			return ToNumber(value, defaultValue);
		}

		/// <summary>
		/// Assigns the given value to the counter variable.
		/// </summary>
		/// <exception cref="cytanor.report.ReportException">when a runtime exception occurs</exception>
		private void AssignCounter(IAstNode2 counterNode, java.lang.Number value, IFormulaRuntimeContext formula)
		{
			FormulaAssignment assignment = new FormulaAssignment(counterNode, new ConstantNode(value, 6, position), position);
			FormulaBuiltins.EvaluateWithDebug(assignment, position, 6, formula);
		}

		/// <summary>
		/// Converts the value to a number, uses the default value if it is not a number.
		/// </summary>
		private FormulaNumber ToNumber(object value, double defaultValue)
		{
			if (value is java.lang.Number)
			{
				return FormulaNumber.ToFormulaNumber((java.lang.Number) value, false);
			}

			return FormulaNumber.FromDouble(defaultValue, false);
		}

		/// <summary>
		/// Get the Position
		/// </summary>
		public override SourceSpan getPosition()
		{
			return position;
		}

		/// <summary>
		/// Sets the boolean evaluable for a {@see Type#WHILE} or {@see Type#DO_LOOP} expression
		/// </summary>
		public virtual void SetCondition(Evaluable evaluable)
		{
			condition = evaluable;
		}

		/// <exception cref="cytanor.report.ReportException">when a runtime exception occurs</exception>
		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			formula.SetAst(this);
			formula.SetRootEvaluable(body);
			switch (LoopKindMap.KindIndex[kind.ordinal()])
			{
				case 1:
					FormulaNumber fromValue = EvaluateNumber(start, 0, formula);
					FormulaNumber toValue = EvaluateNumber(end, 1, formula);
					FormulaNumber stepValue = EvaluateNumber(step, 1, formula);
					// set counter start value
					FormulaNumber current = ToNumber(fromValue, 0);
					AssignCounter(counter, fromValue, formula);
					bool count = stepValue.compareTo(ToNumber(null, 0)) > 0;

					while (count ? current.compareTo(toValue) <= 0 : current.compareTo(toValue) >= 0)
					{
						formula.SetFormulaBody(position);
						FormulaBuiltins.EvaluateWithDebug(body, FormulaBuiltins.ResolvePosition(body, getPosition()), 6, formula);
						// exit loop early
						if (exitRequested)
						{
							exitRequested = false;
							return java.lang.Boolean.TRUE;
						}

						// calculate new value of counter
						current = ToNumber(counter.GetNodeValue(formula), 0).Add(stepValue);
						AssignCounter(counter, current, formula);
					}

					break;
				case 2:
					// evaluate value in every step
					object ret;
					while ((ret = FormulaBuiltins.EvaluateWithDebug(condition, FormulaBuiltins.ResolvePosition(condition, getPosition()), 6, formula)) != null && ((java.lang.Boolean) ret).booleanValue())
					{
						formula.SetFormulaBody(position);
						FormulaBuiltins.EvaluateWithDebug(body, FormulaBuiltins.ResolvePosition(body, getPosition()), 6, formula);
						// exit loop early
						if (exitRequested)
						{
							exitRequested = false;
							return java.lang.Boolean.TRUE;
						}
					}

					break;
				case 3:
					switch (loopForm)
					{
						case 0:
							// evaluate value in every step
							object ret3;
							while ((ret3 = FormulaBuiltins.EvaluateWithDebug(condition, FormulaBuiltins.ResolvePosition(condition, getPosition()), 6,
								formula)) != null && ((java.lang.Boolean) ret3).booleanValue())
							{
								formula.SetFormulaBody(position);
								FormulaBuiltins.EvaluateWithDebug(body, FormulaBuiltins.ResolvePosition(body, getPosition()), 6, formula);
								// exit loop early
								if (exitRequested)
								{
									exitRequested = false;
									return java.lang.Boolean.TRUE;
								}
							}

							break;
						case 1:
							// evaluate value in every step
							object ret4;
							while ((ret4 = FormulaBuiltins.EvaluateWithDebug(condition, FormulaBuiltins.ResolvePosition(condition, getPosition()), 6,
								formula)) != null && !((java.lang.Boolean) ret4).booleanValue())
							{
								formula.SetFormulaBody(position);
								FormulaBuiltins.EvaluateWithDebug(body, FormulaBuiltins.ResolvePosition(body, getPosition()), 6, formula);
								// exit loop early
								if (exitRequested)
								{
									exitRequested = false;
									return java.lang.Boolean.TRUE;
								}
							}

							break;
						case 2:
							while (true)
							{
								formula.SetFormulaBody(position);
								FormulaBuiltins.EvaluateWithDebug(body, FormulaBuiltins.ResolvePosition(body, getPosition()), 6, formula);
								// exit loop early
								if (exitRequested)
								{
									exitRequested = false;
									return java.lang.Boolean.TRUE;
								}

								// evaluate value in every step
								object ret6;
								if ((ret6 = FormulaBuiltins.EvaluateWithDebug(condition, FormulaBuiltins.ResolvePosition(condition, getPosition()), 6, formula)) != null)
								{
									if (((java.lang.Boolean) ret6).booleanValue())
									{
										continue;
									}

									break;
								}

								break;
							}

							break;
						case 3:
							object ret5;
							do
							{
								formula.SetFormulaBody(position);
								FormulaBuiltins.EvaluateWithDebug(body, FormulaBuiltins.ResolvePosition(body, getPosition()), 6, formula);
								// exit loop early
								if (exitRequested)
								{
									exitRequested = false;
									return java.lang.Boolean.TRUE;
								}
							} while ((ret5 = FormulaBuiltins.EvaluateWithDebug(condition, FormulaBuiltins.ResolvePosition(condition, getPosition()), 6,
								formula)) != null && !((java.lang.Boolean) ret5).booleanValue());

							break;
					}

					break;
			} // switch(type)

			return java.lang.Boolean.TRUE;
		}

		/// <seealso cref="Evaluable.getValueType"/>
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			if (counter != null && start != null && counter.getValueType(formula) == 0)
			{
				counter.SetNodeType(start.getValueType(formula), formula);
			}

			switch (LoopKindMap.KindIndex[kind.ordinal()])
			{
				case 2:
				case 3:
					// use boolean evaluable
					if (condition == null || condition.getValueType(formula) == -1)
					{
						return -1;
					}

					if (condition.getValueType(formula) != 8)
					{
						// use error for default text of exception
						throw FormulaException.create(ReportErrorCode.ffu, position, new object[] { "do/while", "Boolean expression", condition });
					}

					if (body == null || body.getValueType(formula) == -1)
					{
						return -1;
					}

					if (formula.IsConstant() && FormulaBuiltins.IsNullValued(body))
					{
						throw FormulaException.create(ReportErrorCode.fhs, ((BinaryOperation) body).getPosition(), new object[0]);
					}

					return 8;
				case 1:
					// check if valid
					if (start == null)
					{
						return -1;
					}

					int j = start.getValueType(formula);
					if (j == -1)
					{
						return -1;
					}

					if (counter.getValueType(formula) <= 0)
					{
						counter.SetNodeType(j, formula);
					}

					if (end == null || end.getValueType(formula) == -1)
					{
						return -1;
					}

					if (step == null || step.getValueType(formula) == -1)
					{
						return -1;
					}

					if (body == null || body.getValueType(formula) == -1)
					{
						return -1;
					}

					if (formula.IsConstant() && FormulaBuiltins.IsNullValued(body))
					{
						throw FormulaException.create(ReportErrorCode.fhs, ((BinaryOperation) body).getPosition(), new object[0]);
					}

					return 8;
			}

			return -1;
		}

		/// <seealso cref="Evaluable.checkContext"/>
		/// <exception cref="cytanor.report.ReportException">when a runtime exception occurs</exception>
		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
			if (condition != null)
			{
				condition.checkContext(formula, formulaType);
			}

			if (body != null)
			{
				body.checkContext(formula, formulaType);
			}

			if (start != null)
			{
				start.checkContext(formula, formulaType);
			}

			if (end != null)
			{
				end.checkContext(formula, formulaType);
			}

			if (step != null)
			{
				step.checkContext(formula, formulaType);
			}
		}

		/// <seealso cref="Evaluable.getEvaluateTime"/>
		/// <exception cref="cytanor.report.ReportException">when a runtime exception occurs</exception>
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			int i = 0;
			if (body != null)
			{
				i = body.getEvaluateTime(formula);
			}

			switch (LoopKindMap.KindIndex[kind.ordinal()])
			{
				case 2:
				case 3:
					int k = 0;
					if (condition != null)
					{
						k = condition.getEvaluateTime(formula);
					}

					return k > i ? k : i;
				case 1:
					int m = 0;
					int n = 0;
					int i1 = 0;
					if (start != null)
					{
						m = start.getEvaluateTime(formula);
					}

					if (end != null)
					{
						n = end.getEvaluateTime(formula);
					}

					if (step != null)
					{
						i1 = step.getEvaluateTime(formula);
					}

					int j2 = Math.Max(m, n);
					int j = Math.Max(i1, i);
					return Math.Max(j2, j);
			}

			return 0; // default: not removable from cache
		}

		/// <summary>
		/// Converts the node and its children to a String.
		/// </summary>
		public override string toString()
		{
			switch (LoopKindMap.KindIndex[kind.ordinal()])
			{
				case 3:
					return "DO(" + java.lang.String.valueOf(condition) + "," + java.lang.String.valueOf(body) + ")";
				case 2:
					return "WHILE(" + java.lang.String.valueOf(condition) + "," + java.lang.String.valueOf(body) + ")";
				case 1:
					return "FOR(" + java.lang.String.valueOf(start) + "," + java.lang.String.valueOf(end) + "," + java.lang.String.valueOf(step) + "," + java.lang.String.valueOf(body) + ")";
			}

			return base.toString();
		}

		/// <summary>
		/// Return the sql statement for the loop. SQL generation is not supported by any loop, so an exception is thrown.
		/// </summary>
		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			throw FormulaBuiltins.CreateFormulaException(getPosition());
		}

		internal override AstNode Reduce()
		{
			LoopExpression loop = new LoopExpression(kind, getPosition());
			loop.condition = condition;
			loop.loopForm = loopForm;
			loop.exitRequested = exitRequested;
			loop.start = start;
			loop.body = body;
			loop.step = step;
			loop.end = end;
			loop.counter = counter;
			return loop;
		}

		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext optimizer)
		{
			switch (LoopKindMap.KindIndex[kind.ordinal()])
			{
				case 3:
					SetCondition(condition.optimize(optimizer));
					break;
				case 2:
					SetCondition(condition.optimize(optimizer));
					break;
				case 1:
					start = start.optimize(optimizer);
					end = end.optimize(optimizer);
					step = step.optimize(optimizer);
					if (counter.getValueType(optimizer) <= 0)
					{
						counter.SetNodeType(start.getValueType(optimizer), optimizer);
					}

					break;
			}

			body = body.optimize(optimizer);

			return this;
		}

		/// <seealso cref="Evaluable.setReferencing"/>
		/// <exception cref="cytanor.report.ReportException">if an formularelated error occurs (e.g. bad running totals)</exception>
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			if (condition != null)
			{
				condition.setReferencing(formula);
			}

			if (body != null)
			{
				body.setReferencing(formula);
			}

			if (start != null)
			{
				start.setReferencing(formula);
			}

			if (end != null)
			{
				end.setReferencing(formula);
			}

			if (step != null)
			{
				step.setReferencing(formula);
			}
		}

		/// <summary>
		/// Sets the evaluable to evaluate in every step of the loop.
		/// </summary>
		/// <param name="evaluable">evaluable to evaluate in every step</param>
		public virtual void SetBody(Evaluable evaluable)
		{
			body = evaluable;
			if (evaluable is EvaluableSequence)
			{
				((EvaluableSequence) evaluable).SetStrictTypes(true);
			}
		}

		/// <summary>
		/// Sets the evaluable for the start value of the counter
		/// </summary>
		public virtual void SetStart(Evaluable evaluable)
		{
			start = evaluable;
		}

		/// <summary>
		/// Sets the evaluable for the end value of the counter
		/// </summary>
		public virtual void SetEnd(Evaluable evaluable)
		{
			end = evaluable;
		}

		/// <summary>
		/// Sets the evaluable for the step value of the counter
		/// </summary>
		public virtual void SetStep(Evaluable evaluable)
		{
			step = evaluable;
		}

		/// <summary>
		/// Set the Placeholder for the counter variable
		/// </summary>
		public virtual void SetCounter(IAstNode2 evaluable)
		{
			counter = evaluable;
		}

		/// <summary>
		/// Requests or cancels an early exit of the loop
		/// </summary>
		/// <param name="exit">flag to request the exit</param>
		public virtual void SetExitRequested(bool exit)
		{
			int flag = exit ? 1 : 0;
			exitRequested = flag != 0;
		}

		/// <summary>
		/// Sets the type of the Do-Loop
		/// </summary>
		public virtual void SetLoopForm(int i)
		{
			loopForm = i;
		}

		/// <summary>
		/// Sets the Position
		/// </summary>
		public override void setPosition(SourceSpan position)
		{
			this.position = position;
		}

		/// <summary>
		/// Return a String that represents this loop. This can be used for the Text of a tree object
		/// </summary>
		/// <returns>type as a String</returns>
		public virtual string DescribeForm()
		{
			int index = LoopKindMap.KindIndex[kind.ordinal()];
			if (index == 2)
			{
				return "WHILE";
			}

			if (index == 3)
			{
				switch (loopForm)
				{
						case 0:
							return "DO WHILE ... LOOP";
						case 1:
							return "DO UNTIL ... LOOP";
						case 2:
							return "DO ... LOOP WHILE";
						default:
							return "DO ... LOOP UNTIL";
				}
			}

			return "FOR";
		}

		/// <summary>
		/// Return all reference in this evaluable
		/// </summary>
		/// <returns>The array of references</returns>
		public override IAstNode[] GetChildren()
		{
			java.util.ArrayList l = new java.util.ArrayList();
			//Find references in subexpressions
			CollectNodes(condition, l);
			CollectNodes(body, l);
			CollectNodes(start, l);
			CollectNodes(end, l);
			CollectNodes(step, l);
			CollectNodes(counter, l);
			if (l.size() > 0)
			{
				return (IAstNode[]) l.toArray(new IAstNode[l.size()]);
			}

			return null;
		}

		internal static class LoopKindMap
		{
			internal static readonly int[] KindIndex;

			static LoopKindMap()
			{
				KindIndex = new int[LoopKind.values().Length];
				KindIndex[LoopKind.ForLoop.ordinal()] = 1;
				KindIndex[LoopKind.WhileLoop.ordinal()] = 2;
				KindIndex[LoopKind.DoLoop.ordinal()] = 3;
			}
		}

		/// <summary>
		/// Contains all types of {@see LoopExpression}
		/// </summary>
		[Serializable]
		public sealed class LoopKind : java.lang.Enum
		{
			// loop with value evaluated in every step before or after the loop
			internal static readonly LoopKind DoLoop = new LoopKind("DO", 0);
			// loop with value evaluated in every step
			internal static readonly LoopKind WhileLoop = new LoopKind("WHILE", 1);
			// loop with counter variable
			internal static readonly LoopKind ForLoop = new LoopKind("FOR", 2);

			private static readonly LoopKind[] allKinds = new LoopKind[] { DoLoop, WhileLoop, ForLoop };

			private LoopKind(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static LoopKind DoKind
			{
				get { return DoLoop; }
			}

			public static LoopKind WhileKind
			{
				get { return WhileLoop; }
			}

			public static LoopKind ForKind
			{
				get { return ForLoop; }
			}

			public static LoopKind[] values()
			{
				return (LoopKind[]) allKinds.Clone();
			}

			public static LoopKind valueOf(string name)
			{
				return (LoopKind) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<LoopKind>.Value, name);
			}
		}

		#region Serialization

		protected LoopExpression(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
