/*
 * Reports as info each field that is not used and has no real references, across all four field
 * groups the base scan covers.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing;
using cytanor.problemfinder;
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules {
	[SourceFile("SourceFile")]
	public class RuleUnusedFields : AbstractRuleField {
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RuleUnusedFields() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ProblemFinderWarning CheckField(Engine engine, Field field) {
			// Both conditions must hold: a field with isUsed false but a real reference count
			// other than 0 gets no warning.
			if (!field.isUsed() && field.getRealReferenceCount() == 0) {
				string fieldDisplayName = Msg.getFieldDisplayName(field);
				string reportProperties = Msg.getMsg("ProblemFinder.Rule.UnusedField.warn", fieldDisplayName);
				return new ProblemFinderWarningImpl(field, ProblemFinderWarning.Type.InfoInstance, this, reportProperties, fieldDisplayName, new AbstractAction[0]);
			} else {
				return null;
			}
		}
		
		[LineNumberTable(40)]
		public override int getFieldType() {
			return 15;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(48)]
		public override string getRuleLabel() {
			return Msg.getMsg("ProblemFinder.Rule.UnusedField.ShowDetail.label");
		}
	}
}
