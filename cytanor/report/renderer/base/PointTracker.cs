/*
 * Records, per band index, the farthest point reached while rendering, so that a band can later
 * collect the farthest point at or after its own index. The constructor numbers each group's
 * header and footer, and those numbers select slots in the points array.
 */
using System;
using cytanor.report;
using cytanor.report.renderer;
using java.awt;
using java.util;

namespace cytanor.report.renderer.@base{
public sealed class PointTracker : global::java.lang.Object {
private Point[] points;

public PointTracker(GroupBands[] groups){
for(int index=0;index<groups.Length;index++){
GroupBands group=groups[index];
if((object)group!=null){
AreaBand header=group.GetHeader();
int type=((Region)header.GetArea()).getType();
int headerIndex;
int footerIndex;
if(type==0){
headerIndex=0;
footerIndex=index+1;}
else if(type==1){
headerIndex=1;
footerIndex=0;}
else{
headerIndex=footerIndex=index+1;}
header.SetIndex(headerIndex);
AreaBand footer=group.GetFooter();
if((object)footer!=null){
footer.SetIndex(footerIndex);}}}
// One slot more than there are groups, since indices reach groups.Length.
points=new Point[groups.Length+1];}

public void UpdatePoint(int x,int y,SectionRenderer renderer){
int index=renderer.GetGroup().GetIndex();
Point point=points[index];
if(point!=null){
if(point.y<y||point.x<x){
point.setLocation(x,y);
}
return;}
points[index]=new Point(x,y);}

public Point TakeFarthestPoint(AreaBand band){
int index=band.GetIndex();
Point point=null;
// Every slot from the last down to the band's index is cleared as it is read.
for(int i=points.Length-1;i>=index;i--){
Point candidate=points[i];
points[i]=null;
if(point==null){
point=candidate;
}else if(candidate!=null&&(candidate.x>point.x||candidate.y>point.y&&candidate.x==point.x)){
point=candidate;}}
return(point);}

public void reset(){
global::java.util.Arrays.fill((object[])points,(object)null);}}}
