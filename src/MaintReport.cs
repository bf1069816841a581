/*
 * Wraps a Crystal Reports definition embedded as MaintReport.rpt and gives typed access to its
 * sections. CachedMaintReport is a designer component implementing ICachedReport. It builds a
 * fresh MaintReport on each CreateReport call and reports fixed caching settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace brabefen{ // beginning of namespace 
 public class MaintReport : ReportClass {
 public MaintReport() : base() {} 
 /// <summary>
 /// The report engine loads the layout from this resource name; the empty setter discards any
 /// assignment, so the name cannot be changed.
 /// </summary>
 public override string ResourceName
 {
  get{
 return "MaintReport.rpt";	}
		set{} }
	/// <summary>
	/// Each accessor reads ReportDefinition.Sections by position, and the names do not follow that
	/// order: Section6 is index 2, Section3 index 3, Section7 index 4, Section4 index 5, Section5
	/// index 6.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section1
	 {
   		get {
   		return this.ReportDefinition.Sections[0]; }}
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section2
	 {
   		get {
   		return this.ReportDefinition.Sections[1]; }}
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section6
	 {
   		get {
   		return this.ReportDefinition.Sections[2]; }}
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section3
	 {
   		get {
   		return this.ReportDefinition.Sections[3]; }}
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section7
	 {
   		get {
   		return this.ReportDefinition.Sections[4]; }}
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section4
	 {
   		get {
   		return this.ReportDefinition.Sections[5]; }}
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public CrystalDecisions.CrystalReports.Engine.Section Section5
	 {
   		get {
   		return this.ReportDefinition.Sections[6]; }}
	}
}//end of namespace brabefen

namespace brabefen{ // beginning of namespace 
/// <summary>
/// Cache settings are constants: cacheable, no shared database logon, and the library's default
/// timeout. The empty setters ignore assignments.
/// </summary>
[System.Drawing.ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions),"report.bmp")]
public class CachedMaintReport  : Component, ICachedReport 
 {
 public CachedMaintReport() {} 
	[System.ComponentModel.BrowsableAttribute(false)]
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	public virtual bool IsCacheable	{	get	{			return true; }
			set{} }
	[System.ComponentModel.BrowsableAttribute(false)]
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	public virtual bool ShareDBLogonInfo	{	get	{			return false; }
			set{} }
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public virtual System.TimeSpan CacheTimeOut	{	get	{			return CachedReportConstants.DEFAULT_TIMEOUT; }
			set{} }
	/// <summary>
	/// Each call builds a new report and gives it this component's Site, so it sits in the same
	/// designer container.
	/// </summary>
	public virtual ReportDocument CreateReport() {
		MaintReport rpt = new MaintReport();
		rpt.Site = this.Site;
		return rpt; }
	/// <summary>
	/// A null key leaves the cache key to the caching framework's defaults.
	/// </summary>
	public virtual string GetCustomizedCacheKey(RequestContext request) {
		string key = null;
		return key;
	}
}
}//end of namespace brabefen
