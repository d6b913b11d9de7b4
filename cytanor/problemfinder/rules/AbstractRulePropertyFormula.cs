/*
 * Runs a formula check over every formula a report engine exposes and collects the warnings it
 * returns. findErrors first walks each area's component tree and checks every component's property
 * formulas. It then scans each sort field and each group by reflection for public no-argument
 * getters that return a FormulaField and are not marked Deprecated. Each formula found goes to the
 * abstract CheckFormula, which subclasses implement, and any non-null result becomes a warning. A
 * thread interrupt during the reflective scan makes findErrors return null instead of a list.
 */
using System;
using ikvm.@internal;

namespace cytanor.problemfinder.rules
{
	public abstract class AbstractRulePropertyFormula : java.lang.Object, ProblemFinderRule
	{
		/// <summary>
		/// Formulas handed to CheckFormula during the current findErrors run. It is cleared at the
		/// start of each run, and being a HashSet it stores a formula reached twice only once.
		/// </summary>
		private java.util.Set checkedFormulas;
		private static CallerID callerId;
		
		private java.util.List FindFormulaErrors(global::cytanor.report.Engine e, Object obj)
		{
			java.util.LinkedList a = new java.util.LinkedList();
			if (obj == null)
			{
				return a;
			}
			java.lang.reflect.Method[] ms = java.lang.Object.instancehelper_getClass(obj).getMethods(GetCallerId());
			foreach (java.lang.reflect.Method i in ms)
			{
				if (i.getReturnType() == ClassLiteral<global::cytanor.report.FormulaField>.Value && i.getParameterTypes().Length == 0 && i.getAnnotation(ClassLiteral<java.lang.Deprecated>.Value) == null)
				{
					try
					{
						global::cytanor.report.FormulaField f = (global::cytanor.report.FormulaField)i.invoke(obj, null, GetCallerId());
						if (f != null)
						{
							// The formula is recorded before CheckFormula runs, so it stays in the
							// set even if the check throws.
							checkedFormulas.add(f);
							ProblemFinderWarning pw = CheckFormula(e, f, obj);
							if (pw != null)
							{
								a.add(pw);
							}
						}
					}
					catch (System.Exception ex)
					{
						// Java exceptions from the getter or the check are only logged in debug
						// mode and the scan moves on; anything that does not map to a Java
						// exception is rethrown.
						java.lang.Exception wsx = ikvm.runtime.Util.mapException(ex) as java.lang.Exception;
						if (wsx == null)
						{
							throw;
						}
						if (global::cytanor.report.BaseUtils.isDebug())
						{
							global::cytanor.report.BaseUtils.debug(wsx);
						}
					}
				}
				// This is checked after every method, matching or not. Null tells findErrors to
				// abandon the whole run.
				if (java.lang.Thread.currentThread().isInterrupted())
				{
					return null;
				}
			}
			return a;
		}
		
		private void CheckComponent(global::cytanor.report.Engine e, java.util.List l, global::cytanor.report.ReportComponent rc)
		{
			if (rc == null)
			{
				return;
			}
			java.util.List subComponents = rc.getSubComponents();
			if (subComponents != null)
			{
				java.util.Iterator subs = subComponents.iterator();
				while (subs.hasNext())
				{
					global::cytanor.report.ReportComponent comp = (global::cytanor.report.ReportComponent)subs.next();
					// Sub-components are checked before the component's own formulas, so warnings
					// from deeper components come first in the list.
					this.CheckComponent(e, l, comp);
				}
			}
			java.util.Iterator tules = rc.getPropertyFormulas().iterator();
			while (tules.hasNext())
			{
				global::cytanor.report.FormulaField ff = (global::cytanor.report.FormulaField)tules.next();
				try
				{
					ProblemFinderWarning pw = CheckFormula(e, ff, rc);
					// Unlike the reflective path, the formula is added only after CheckFormula
					// returns, so one that throws is not recorded.
					checkedFormulas.add(ff);
					if (pw != null)
					{
						l.add(pw);
					}
				}
				catch (System.Exception ex)
				{
					java.lang.Exception wsx = ikvm.runtime.Util.mapException(ex) as java.lang.Exception;
					if (wsx == null)
					{
						throw;
					}
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug(wsx);
					}
				}
			}
		}
		
		public AbstractRulePropertyFormula() : base()
		{
			checkedFormulas = new java.util.HashSet();
		}
		
		public virtual java.util.List findErrors(global::cytanor.report.Engine engine)
		{
			checkedFormulas.clear();
			java.util.LinkedList a = new java.util.LinkedList();
			if (engine == null)
			{
				return a;
			}
			try
			{
				for (Int32 i = 0; engine.getAreaCount() > i; i++)
				{
					this.CheckComponent(engine, a, engine.getArea(i));
				}
				for (Int32 ic = 0; engine.getFields().getSortFieldsCount() > ic; ic++)
				{
					java.util.List l = FindFormulaErrors(engine, engine.getFields().getSortField(ic));
					if (l == null)
					{
						return null;
					}
					a.addAll(l);
				}
				// Groups are read at indices 1 through getGroupCount inclusive; with a count of 3,
				// groups 1, 2 and 3 are scanned.
				for (Int32 i9 = 1; engine.getGroupCount() >= i9; i9++)
				{
					java.util.List dw = FindFormulaErrors(engine, engine.getGroup(i9));
					if (dw == null)
					{
						return null;
					}
					a.addAll(dw);
				}
			}
			catch (global::cytanor.report.ReportException wsx)
			{
				// A ReportException stops the scan but keeps the warnings gathered so far.
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(wsx);
				}
			}
			return a;
		}
		
		protected internal abstract ProblemFinderWarning CheckFormula(global::cytanor.report.Engine engine, global::cytanor.report.FormulaField formFd, Object fdOwner);
		
		public abstract String getRuleLabel();
		
		internal static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}
		
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
