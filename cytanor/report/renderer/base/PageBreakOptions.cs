/*
 * Reads a region's page-break settings, each evaluated by FormulaEvaluator from the region's
 * formula with the stored flag as default and no field context. Also defines RenderErrorException,
 * which carries an integer error code.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report;
using cytanor.report.renderer;

namespace cytanor.report.renderer.@base{
public class PageBreakOptions : global::java.lang.Object {
private Region region;

public virtual bool IsAtBottomOfPage(){
return(FormulaEvaluator.EvaluateBool(region.getAtBottomOfPageFormula(),region.isAtBottomOfPage(),(Field)null));}

public virtual bool IsResetPageNumber(){
return(FormulaEvaluator.EvaluateBool(region.getResetPageNumberFormula(),region.isResetPageNumber(),(Field)null));}

public virtual bool IsNewPageAfter(){
return(FormulaEvaluator.EvaluateBool(region.getNewPageAfterFormula(),region.isNewPageAfter(),(Field)null));}

public virtual bool IsNewPageBefore(){
return(FormulaEvaluator.EvaluateBool(region.getNewPageBeforeFormula(),region.isNewPageBefore(),(Field)null));}

public PageBreakOptions(Region rt){
region=rt;}}
[Serializable]public class RenderErrorException : global::java.lang.Exception {
public int ErrorCode;

public RenderErrorException(int i){
ErrorCode=i;}
/// <summary>
/// Serialization constructor, letting the runtime's serialization rebuild the exception.
/// </summary>
protected RenderErrorException(SerializationInfo info,StreamingContext context) : base(info,context) {}}}
