// Stand-in for the Crystal Reports runtime: the CrystalDecisions types MaintReport.cs uses, with only
// the members it calls. The renderer is not rebuilt and the layout MaintReport.rpt does not exist, so
// a report created here holds no sections and renders nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CrystalDecisions.Shared
{
	public class ExportOptions {}

	public class RequestContext {}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class Section {}

	public class ReportDefinition
	{
		public List<Section> Sections = new List<Section>();
	}

	public class ReportDocument : Component
	{
		private ReportDefinition definition = new ReportDefinition();
		public ReportDefinition ReportDefinition { get { return definition; } }
	}

	public class ReportClass : ReportDocument
	{
		public virtual string ResourceName { get; set; }
	}
}

namespace CrystalDecisions.ReportSource
{
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;

	public class CachedReportConstants
	{
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
	}

	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}
}
