/*
 * A rule for the problem finder: findErrors scans an Engine and returns a java.util.List of
 * ProblemFinderWarning, per its Signature attribute, and getRuleLabel names the rule.
 */
using System.Collections.Generic;
using cytanor.problemfinder;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;

namespace cytanor.problemfinder.rules
{
	[SourceFile("SourceFile")]
	public interface ProblemFinderRule
	{
		[Signature("(Lcom/solrivik/report/Engine;)Ljava/util/List<Lcom/solrivik/problemfinder/ProblemFinderWarning;>;")]
		List findErrors(cytanor.report.Engine e);

		string getRuleLabel();
	}
}
