/*
 * AutoMapper profile that turns each kind of stored widget data into the matching widget request.
 * Every data type gets two maps. The first goes to its concrete request and pulls in the base
 * StandardWidgetData map through IncludeBase, so the end-date rule applies to every subtype. The
 * second goes to IGetWidgetRequest and, through As, builds that same concrete request, so mapping
 * to the interface yields the subtype that matches the source.
 */
using AutoMapper;
using System;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Models;

namespace Syvetia.MSWord.API.Mappers
{
	public class WidgetRequestMappers : Profile
	{
		public WidgetRequestMappers()
		{
			// A set end date moves to the last tick of its day: a midnight value becomes
			// 23:59:59.9999999 of the same day, so that whole day is included. A null end date
			// stays null.
			CreateMap<StandardWidgetData, GetWidgetRequest>()
				.ForMember(d => d.EndDate, opts =>
					opts.MapFrom(s => s.EndDate.HasValue ? s.EndDate.Value.AddDays(1).AddTicks(-1) : (DateTime?)null));
			CreateMap<StandardWidgetData, IGetWidgetRequest>().As<GetWidgetRequest>();

			CreateMap<AuditWidgetData, GetAuditWidgetRequest>().IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<AuditWidgetData, IGetWidgetRequest>().As<GetAuditWidgetRequest>();

			CreateMap<IncidentWidgetData, GetIncidentWidgetRequest>().IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<IncidentWidgetData, IGetWidgetRequest>().As<GetIncidentWidgetRequest>();

			CreateMap<DefectWidgetData, GetDefectWidgetRequest>()
				.IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<DefectWidgetData, IGetWidgetRequest>().As<GetDefectWidgetRequest>();

			CreateMap<TimeWidgetData, GetTimeWidgetRequest>().IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<TimeWidgetData, IGetWidgetRequest>().As<GetTimeWidgetRequest>();

			CreateMap<RfiWidgetData, GetRfiWidgetRequest>().IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<RfiWidgetData, IGetWidgetRequest>().As<GetRfiWidgetRequest>();

			CreateMap<RiskAndOpportunityWidgetData, GetRiskAndOpportunityWidgetRequest>()
				.IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<RiskAndOpportunityWidgetData, IGetWidgetRequest>().As<GetRiskAndOpportunityWidgetRequest>();

			CreateMap<CostWidgetData, GetCostWidgetRequest>()
				.IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<CostWidgetData, IGetWidgetRequest>().As<GetCostWidgetRequest>();

			CreateMap<ActivityTrackerWidgetData, GetActivityTrackerWidgetRequest>()
				.IncludeBase<StandardWidgetData, GetWidgetRequest>();
			CreateMap<ActivityTrackerWidgetData, IGetWidgetRequest>().As<GetActivityTrackerWidgetRequest>();

			// The general data names these ids with a DashboardSummary prefix, so they are mapped
			// explicitly here.
			CreateMap<GeneralWidgetData, GetGeneralWidgetRequest>()
				.IncludeBase<StandardWidgetData, GetWidgetRequest>()
				.ForMember(d => d.SummaryDashboardId, opts => opts.MapFrom(s => s.DashboardSummaryDashboardId))
				.ForMember(d => d.SummaryWidgetId, opts => opts.MapFrom(s => s.DashboardSummaryWidgetId));
			CreateMap<GeneralWidgetData, IGetWidgetRequest>().As<GetGeneralWidgetRequest>();
		}
	}
}
