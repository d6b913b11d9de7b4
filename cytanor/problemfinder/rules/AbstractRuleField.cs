/*
 * Runs a per-field check over the report's fields and collects the warnings it returns. Subclasses
 * supply CheckField and a label, and getFieldType picks which field groups findErrors visits, by
 * bit: 1 formula, 2 SQL expression, 4 summary, 8 prompt. The default of -1 has every bit set, so
 * all four groups are scanned.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using cytanor.problemfinder;
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules {
	[SourceFile("SourceFile")]
	public abstract class AbstractRuleField : Object, ProblemFinderRule {
		protected internal abstract ProblemFinderWarning CheckField(Engine engine, Field field);
		
		public abstract string getRuleLabel();
		
		[LineNumberTable(122)]
		public virtual int getFieldType() {
			return -1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AbstractRuleField() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List findErrors(Engine engine) {
			LinkedList warnings = new LinkedList();
			// A null engine yields an empty list, not null.
			if (engine == null) {
				return warnings;
			}
			try {
				Fields fields = engine.getFields();
				// Groups are visited in the order formula, summary, SQL expression, prompt, so
				// warnings appear in that order.
				if ((this.getFieldType() & 1) > 0) {
					for (int i = 0; i < fields.getFormulaFieldsCount(); i++) {
						ProblemFinderWarning warning = this.CheckField(engine, fields.getFormulaField(i));
						if (warning != null) {
							((List)warnings).add(warning);
						}
						// This is checked after each field: an interrupt returns null and drops
						// the warnings gathered so far.
						if (Thread.currentThread().isInterrupted()) {
							return null;
						}
					}
				}
				if ((this.getFieldType() & 4) > 0) {
					for (int i = 0; i < fields.getSummaryFieldsCount(); i++) {
						SummaryField summaryField = fields.getSummaryField(i);
						// Internal summary fields are skipped without calling CheckField.
						if (summaryField.isInternalField()) {
							continue;
						}
						ProblemFinderWarning warning = this.CheckField(engine, summaryField);
						if (warning != null) {
							((List)warnings).add(warning);
						}
						if (Thread.currentThread().isInterrupted()) {
							return null;
						}
					}
				}
				if ((this.getFieldType() & 2) > 0) {
					for (int i = 0; i < fields.getSQLExpressionFieldsCount(); i++) {
						ProblemFinderWarning warning = this.CheckField(engine, fields.getSQLExpressionField(i));
						if (warning != null) {
							((List)warnings).add(warning);
						}
						if (Thread.currentThread().isInterrupted()) {
							return null;
						}
					}
				}
				if ((this.getFieldType() & 8) > 0) {
					for (int i = 0; i < fields.getPromptFieldsCount(); i++) {
						ProblemFinderWarning warning = this.CheckField(engine, fields.getPromptField(i));
						if (warning != null) {
							((List)warnings).add(warning);
						}
						if (Thread.currentThread().isInterrupted()) {
							return null;
						}
					}
				}
			} catch (ReportException ex) {
				// A ReportException from any group stops the scan, but the warnings collected
				// before it are still returned.
				if (BaseUtils.isDebug()) {
					BaseUtils.debug(ex);
				}
			}
			return warnings;
		}
	}
}
