/*
 * Lays out a currency field as up to three side-by-side elements: the number field, a separate
 * currency-symbol text and a separate sign text. LayoutCurrencyField evaluates the settings held
 * in the nested CurrencyFormulas. It then either splits the field's original bounds among the
 * elements, in an order chosen by currency position and negative type, or hides both texts and
 * hands the currency settings back to the field. The helpers all change the shared field, texts
 * and sign part, so they take effect in the order LayoutCurrencyField calls them.
 */
using System;
using cytanor.report;
using cytanor.report.renderer;
using java.awt;
using java.util;

namespace cytanor.report.renderer.@base{
public class CurrencyFieldRenderer : global::java.lang.Object {
private FieldElement fieldElement;

private Text symbolText;

private Text signText;

private Text otherText;

private ITextLayoutProvider layoutProvider;

private CurrencyFormulas formulas;

/// <summary>
/// Captured once in the constructor, so each layout pass divides the field's original rectangle
/// rather than the width an earlier pass gave it.
/// </summary>
private Rectangle bounds;

/// <summary>
/// The only part of the sign text; created as "-" in the constructor and rewritten to a bracket or
/// "-" by ConfigureNegativeSymbol.
/// </summary>
private TextPart signPart;

private void ApplySuppressNegativeFormula(int negativeType, int currencyPosition, Element e){
e.setSuppressFormula(CurrencyFormulas.GetSuppressNegativeFormula(formulas));}

/// <summary>
/// Returns the elements left to right for placement; LayoutCurrencyField passes the field as e1,
/// the sign as e2 and the symbol as e3. Positions 0 and 1 put the symbol before the field, and 2
/// and 3 put it after. The sign joins only for position 3 with a negative type other than 0 or 1,
/// or position 1 with a negative type other than 0 or 2. Any other position gives an empty array,
/// so no element is moved.
/// </summary>
private Element[] OrderElements(int negativeType, int currencyPosition, Element e1, Element e2, Element e3){
global::java.util.ArrayList order=new global::java.util.ArrayList();
if(currencyPosition==3){
order.add(e1);
order.add(e3);
if(negativeType!=1&&negativeType!=0){
order.add(e2);}}
else if(currencyPosition==2){
order.add(e1);
order.add(e3);}
else if(currencyPosition==1){
if(negativeType!=2&&negativeType!=0){
order.add(e2);}
order.add(e3);
order.add(e1);}
else if(currencyPosition==0){
order.add(e3);
order.add(e1);}
return((Element[])order.toArray(new Element[0]));}

/// <summary>
/// Decides how negatives are marked by rewriting the field's currency settings and the sign part's
/// text; returns the same field it was given.
/// </summary>
private Element ConfigureNegativeSymbol(int negativeType, int currencyPosition, FieldElement fe){
// Bracketed negatives with position 3 or 1: the field gets one bracket as its own symbol, with no
// separator and the opposite position value (3 becomes 1, 1 becomes 3), while the sign part
// carries the other bracket.
if(negativeType==3&&(currencyPosition==3||currencyPosition==1)){
fe.setCurrencySymbolType(2);
if(currencyPosition==3){
fe.setCurrencySymbolTypeFormula(CurrencyFormulas.GetNegativeSymbolTypeFormula(formulas));
fe.setCurrencySymbol("(");
fe.setCurrencySeparator("");
fe.setCurrencyPosition(1);
signPart.setText(")");}
else{
fe.setCurrencySymbolTypeFormula(CurrencyFormulas.GetNegativeSymbolTypeFormula(formulas));
fe.setCurrencySymbol(")");
fe.setCurrencySeparator("");
fe.setCurrencyPosition(3);
signPart.setText("(");}}
else if(negativeType==2&&currencyPosition!=3){
fe.setCurrencySymbolTypeFormula(CurrencyFormulas.GetNegativeSymbolTypeFormula(formulas));
fe.setCurrencyPosition(3);
fe.setCurrencySymbol("-");}
else{
fe.setCurrencySymbolTypeFormula(null);
fe.setCurrencySymbolType(0);
signPart.setText("-");}
// The field keeps the negative type only for type 1 with position other than 1, or type 3 with
// position 2 or 0; every other case resets it to 0. ConfigureSignSuppression hides the sign in
// exactly these cases, plus negative type 0 and type 2 without position 3.
if(negativeType!=1||currencyPosition==1){
if(negativeType==3&&(currencyPosition==2||currencyPosition==0)){
fe.setNegativeType(negativeType);}
else{
fe.setNegativeType(0);}}
else{
fe.setNegativeType(negativeType);}
return(fe);}

/// <summary>
/// Gives a text part the field's current font, with each property evaluated from the field's
/// formula and the stored value as default. It then attaches the currency's own font formulas to
/// the part.
/// </summary>
private void CopyFontProperties(TextPart tp){
tp.setFontName(FormulaEvaluator.EvaluateString(fieldElement.getFontNameFormula(),fieldElement.getFontName(),fieldElement.getField()));
tp.setFontColor(FormulaEvaluator.EvaluateInt(fieldElement.getFontColorFormula(),fieldElement.getFontColor(),fieldElement.getField()));
tp.setFontStyle(FormulaEvaluator.EvaluateInt(fieldElement.getFontStyleFormula(),fieldElement.getFontStyle(),fieldElement.getField()));
tp.setUnderline(FormulaEvaluator.EvaluateBool(fieldElement.getUnderlineFormula(),fieldElement.isUnderline(),fieldElement.getField()));
tp.setStrikeout(FormulaEvaluator.EvaluateBool(fieldElement.getStrikeoutFormula(),fieldElement.isStrikeout(),fieldElement.getField()));
double fontSize=(double)FormulaEvaluator.EvaluateDouble(fieldElement.getFontSizeFormula(),fieldElement.getFontSizeTwips()/(double)20,fieldElement.getField());
tp.setFontSizeTwips((int)(fontSize*(double)20));
tp.setFontColorFormula(CurrencyFormulas.GetFontColorFormula(formulas));
tp.setFontSizeFormula(CurrencyFormulas.GetFontSizeFormula(formulas));
tp.setFontNameFormula(CurrencyFormulas.GetFontNameFormula(formulas));
tp.setFontStyleFormula(CurrencyFormulas.GetFontStyleFormula(formulas));
tp.setUnderlineFormula(CurrencyFormulas.GetUnderlineFormula(formulas));
tp.setStrikeoutFormula(CurrencyFormulas.GetStrikeoutFormula(formulas));}

/// <summary>
/// Hides the sign element outright where the field keeps its own negative marking or draws "-"
/// itself, and for negative type 0. Otherwise it shows the sign and attaches the suppress formula.
/// </summary>
private void ConfigureSignSuppression(int negativeType, int currencyPosition, Element e){
if(negativeType==2&&currencyPosition!=3){
e.setSuppress(true);}
else if(negativeType==1&&currencyPosition!=1){
e.setSuppress(true);}
else if(negativeType==3&&(currencyPosition==2||currencyPosition==0)){
e.setSuppress(true);}
else if(negativeType==0){
e.setSuppress(true);}
else{
e.setSuppress(false);
e.setSuppressFormula(CurrencyFormulas.GetSuppressFormula(formulas));}}

/// <summary>
/// Builds a layout of the sample string in the field's evaluated font, converting the point size to
/// twips (times 20); returns null if the provider throws ReportException.
/// </summary>
private cytanor.font.layout.FontMetrics GetFontMetrics(FieldElement fe,string str){
int fontSize=cytanor.report.renderer.FontFormulas.GetFontSizePoints(fe)*20;
string fontName=cytanor.report.renderer.FontFormulas.GetFontName(fe);
int fontStyle=cytanor.report.renderer.FontFormulas.GetFontStyleFlags(fe);
try{
return(layoutProvider.CreateLayout(fontName,fontStyle,fontSize,str));}catch(ReportException){
return(null);}}

/// <summary>
/// Reuses the first part of the symbol text's first paragraph when one exists, so repeated layouts
/// overwrite the symbol instead of adding paragraphs.
/// </summary>
protected internal virtual TextPart PrepareTextPart(string str){
TextPart result;
if(symbolText.getParagraphCount()==0){
result=symbolText.addParagraph().addTextPart(str);}else{
result=(TextPart)symbolText.getParagraph(0).getPart(0);
result.setText(str);}
return(result);}

/// <summary>
/// Stores the collaborators, snapshots the field's bounds and gives the sign text its paragraph
/// with a default "-" part.
/// </summary>
public CurrencyFieldRenderer(ITextLayoutProvider provider,FieldElement fe,Text symbol,Text sign,Text other,CurrencyFormulas currencyFormulas){
this.layoutProvider=provider;
fieldElement=fe;
bounds=new Rectangle(fieldElement.getX(),fieldElement.getY(),fieldElement.getWidth(),fieldElement.getHeight());
symbolText=symbol;
signText=sign;
otherText=other;
formulas=currencyFormulas;
signPart=signText.addParagraph().addTextPart("-");}

/// <summary>
/// Each setting is evaluated from its formula, with the stored value as default, against the
/// field's own field.
/// </summary>
internal virtual void LayoutCurrencyField(){
int currencySymbolType=FormulaEvaluator.EvaluateInt(CurrencyFormulas.GetSymbolTypeFormula(formulas),CurrencyFormulas.GetSymbolType(formulas),fieldElement.getField());
string currencySymbol=FormulaEvaluator.EvaluateString(CurrencyFormulas.GetCurrencySymbolFormula(formulas),CurrencyFormulas.GetCurrencySymbol(formulas),fieldElement.getField());
int negativeType=FormulaEvaluator.EvaluateInt(CurrencyFormulas.GetNegativeTypeFormula(formulas),CurrencyFormulas.GetNegativeType(formulas),fieldElement.getField());
int currencyPosition=FormulaEvaluator.EvaluateInt(CurrencyFormulas.GetCurrencyPositionFormula(formulas),CurrencyFormulas.GetCurrencyPosition(formulas),fieldElement.getField());
// Symbol type 1 on a field that is not suppressed places the symbol and sign as separate elements
// beside a narrowed field.
if(currencySymbolType==1&&!cytanor.report.renderer.GeneralPropertyFormulas.IsSuppressed(fieldElement)){
// The sample holds the sign, the symbol and both brackets; only the symbol string's width and the
// width of character code 45 are taken from it.
cytanor.font.layout.FontMetrics metrics=this.GetFontMetrics(fieldElement,new global::java.lang.StringBuilder().append("-").append(currencySymbol).append("()").toString());
int symbolWidth=metrics.stringWidth(currencySymbol);
int signWidth=metrics.GetCharWidth(45);
signText.setHorAlign(2);
symbolText.setHorAlign(2);
// The one-symbol-per-page rule moves from the field to the symbol text, where it becomes
// suppress-if-duplicated.
fieldElement.setUseOneCurrencySymbolPerPageFormula(null);
symbolText.setSuppress(false);
symbolText.setSuppressIfDuplicated(FormulaEvaluator.EvaluateBool(CurrencyFormulas.GetOneSymbolPerPageFormula(formulas),CurrencyFormulas.GetOneSymbolPerPage(formulas),fieldElement.getField()));
TextPart tp=PrepareTextPart(currencySymbol);
CopyFontProperties(tp);
CopyFontProperties(signPart);
ConfigureNegativeSymbol(negativeType,currencyPosition,fieldElement);
ApplySuppressNegativeFormula(negativeType,currencyPosition,symbolText);
ConfigureSignSuppression(negativeType,currencyPosition,signText);
Element[] elements=OrderElements(negativeType,currencyPosition,(Element)fieldElement,(Element)signText,(Element)symbolText);
// Total fixed width of the symbol and sign that will be placed; it is taken off the field's width
// below.
int reservedWidth=0;
foreach(Element element in elements){
if((object)element==symbolText){
reservedWidth+=symbolWidth;
}else if((object)element==signText){
reservedWidth+=signWidth;
}}
int fieldAlign=FormulaEvaluator.EvaluateInt(fieldElement.getHorAlignFormula(),fieldElement.getHorAlign(),fieldElement.getField());
bool gapAfterSymbol=false;
// With field alignment 1 and the symbol before the field, one sign width is kept as a gap after
// the symbol; with alignment 3 or 0 and the symbol after the field, the gap follows the field.
if(fieldAlign==1&&(currencyPosition==0||currencyPosition==1)){
reservedWidth+=signWidth;
gapAfterSymbol=true;
}
bool gapAfterField=false;
if((fieldAlign==3||fieldAlign==0)&&(currencyPosition==2||currencyPosition==3)){
reservedWidth+=signWidth;
gapAfterField=true;
}
// For example, with bounds x=100 and width=1000, position 0, alignment 1, symbol 120 and sign 60:
// the order is symbol then field, and 180 is reserved. The symbol sits at 100 with width 120, the
// gap moves x to 280, and the field sits at 280 with width 820, ending at 1100.
int x=bounds.x;
foreach(Element element in elements){
element.setX(x);
if((object)element==symbolText){
element.setWidth(symbolWidth);
x+=symbolWidth;
if(gapAfterSymbol){
x+=signWidth;
}
}else if((object)element==signText){
element.setWidth(signWidth);
x+=signWidth;
}else if((object)element==fieldElement){
int fieldWidth=bounds.width-reservedWidth;
element.setWidth(fieldWidth);
x+=fieldWidth;
if(gapAfterField){
x+=signWidth;
}
}}}else{
// Otherwise both texts are hidden and the field gets its full bounds back together with the
// evaluated currency settings, leaving currency display to the field itself.
symbolText.setSuppress(true);
symbolText.setSuppressFormula(null);
signText.setSuppress(true);
fieldElement.setX(bounds.x);
fieldElement.setWidth(bounds.width);
fieldElement.setCurrencySymbolType(currencySymbolType);
fieldElement.setCurrencySymbol(currencySymbol);
fieldElement.setNegativeType(negativeType);
fieldElement.setUseOneCurrencySymbolPerPage(CurrencyFormulas.GetOneSymbolPerPage(formulas));
fieldElement.setUseOneCurrencySymbolPerPageFormula(CurrencyFormulas.GetOneSymbolPerPageFormula(formulas));}}

internal virtual FieldElement GetSourceField(){
return(fieldElement);}

/// <summary>
/// Bundle of currency settings set only in the constructor and read through static accessors that
/// take the instance. Most values have a paired formula that LayoutCurrencyField passes to
/// FormulaEvaluator with the value as default. The remaining formulas are only passed on to
/// elements.
/// </summary>
public class CurrencyFormulas : global::java.lang.Object {
private FormulaField currencySymbolFormula;

private string currencySymbol;

private FormulaField symbolTypeFormula;

private int symbolType;

private FormulaField currencyPositionFormula;

private int currencyPosition;

private FormulaField negativeTypeFormula;

private int negativeType;

private FormulaField oneSymbolPerPageFormula;

private bool oneSymbolPerPage;

private FormulaField suppressFormula;

private FormulaField suppressNegativeFormula;

private FormulaField negativeSymbolTypeFormula;

private FormulaField fontColorFormula;

private FormulaField fontNameFormula;

private FormulaField fontSizeFormula;

private FormulaField fontStyleFormula;

private FormulaField strikeoutFormula;

private FormulaField underlineFormula;

internal static FormulaField GetSymbolTypeFormula(CurrencyFormulas formulas){
return(formulas.symbolTypeFormula);}

internal static int GetSymbolType(CurrencyFormulas formulas){
return(formulas.symbolType);}

internal static FormulaField GetCurrencySymbolFormula(CurrencyFormulas formulas){
return(formulas.currencySymbolFormula);}

internal static string GetCurrencySymbol(CurrencyFormulas formulas){
return(formulas.currencySymbol);}

internal static FormulaField GetNegativeTypeFormula(CurrencyFormulas formulas){
return(formulas.negativeTypeFormula);}

internal static int GetNegativeType(CurrencyFormulas formulas){
return(formulas.negativeType);}

internal static FormulaField GetCurrencyPositionFormula(CurrencyFormulas formulas){
return(formulas.currencyPositionFormula);}

internal static int GetCurrencyPosition(CurrencyFormulas formulas){
return(formulas.currencyPosition);}

internal static FormulaField GetOneSymbolPerPageFormula(CurrencyFormulas formulas){
return(formulas.oneSymbolPerPageFormula);}

internal static bool GetOneSymbolPerPage(CurrencyFormulas formulas){
return(formulas.oneSymbolPerPage);}

internal static FormulaField GetNegativeSymbolTypeFormula(CurrencyFormulas formulas){
return(formulas.negativeSymbolTypeFormula);}

internal static FormulaField GetSuppressNegativeFormula(CurrencyFormulas formulas){
return(formulas.suppressNegativeFormula);}

internal static FormulaField GetSuppressFormula(CurrencyFormulas formulas){
return(formulas.suppressFormula);}

internal static FormulaField GetFontColorFormula(CurrencyFormulas formulas){
return(formulas.fontColorFormula);}

internal static FormulaField GetFontSizeFormula(CurrencyFormulas formulas){
return(formulas.fontSizeFormula);}

internal static FormulaField GetFontNameFormula(CurrencyFormulas formulas){
return(formulas.fontNameFormula);}

internal static FormulaField GetFontStyleFormula(CurrencyFormulas formulas){
return(formulas.fontStyleFormula);}

internal static FormulaField GetUnderlineFormula(CurrencyFormulas formulas){
return(formulas.underlineFormula);}

internal static FormulaField GetStrikeoutFormula(CurrencyFormulas formulas){
return(formulas.strikeoutFormula);}

internal CurrencyFormulas(FormulaField symbolFormula,string symbol,FormulaField typeFormula,int type,FormulaField positionFormula,int position,FormulaField negTypeFormula,int negType,FormulaField onePerPageFormula,bool onePerPage,FormulaField suppress,FormulaField suppressNegative,FormulaField negativeSymbolType,FormulaField fontColor,FormulaField fontName,FormulaField fontSize,FormulaField fontStyle,FormulaField strikeout,FormulaField underline){
currencySymbolFormula=symbolFormula;
currencySymbol=symbol;
symbolTypeFormula=typeFormula;
symbolType=type;
this.currencyPositionFormula=positionFormula;
currencyPosition=position;
this.negativeTypeFormula=negTypeFormula;
negativeType=negType;
oneSymbolPerPageFormula=onePerPageFormula;
oneSymbolPerPage=onePerPage;
suppressFormula=suppress;
suppressNegativeFormula=suppressNegative;
negativeSymbolTypeFormula=negativeSymbolType;
fontColorFormula=fontColor;
fontNameFormula=fontName;
fontSizeFormula=fontSize;
fontStyleFormula=fontStyle;
strikeoutFormula=strikeout;
underlineFormula=underline;}}}}
