namespace BrileDor.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrileDor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap syvetia_logo_icon_grey_on_transparent {
            get {
                object obj = ResourceManager.GetObject("syvetia_logo_icon_grey_on_transparent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap syvetia_logo_icon_on_transparent {
            get {
                object obj = ResourceManager.GetObject("syvetia_logo_icon_on_transparent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap aggregate_incidents_by_category {
            get {
                object obj = ResourceManager.GetObject("aggregate_incidents_by_category", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap aggregate_incidents_by_cause_agency {
            get {
                object obj = ResourceManager.GetObject("aggregate_incidents_by_cause_agency", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap aggregate_incidents_by_cause_reason {
            get {
                object obj = ResourceManager.GetObject("aggregate_incidents_by_cause_reason", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap aggregate_incidents_by_project {
            get {
                object obj = ResourceManager.GetObject("aggregate_incidents_by_project", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap aggregate_incidents_by_subcontractor {
            get {
                object obj = ResourceManager.GetObject("aggregate_incidents_by_subcontractor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audit_average_closeout_days {
            get {
                object obj = ResourceManager.GetObject("audit_average_closeout_days", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audit_compliance_non_compliance {
            get {
                object obj = ResourceManager.GetObject("audit_compliance_non_compliance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audit_list_statistics_for_licence {
            get {
                object obj = ResourceManager.GetObject("audit_list_statistics_for_licence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audit_list_statistics_for_project {
            get {
                object obj = ResourceManager.GetObject("audit_list_statistics_for_project", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audit_type_average_compliance {
            get {
                object obj = ResourceManager.GetObject("audit_type_average_compliance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audits_by_person {
            get {
                object obj = ResourceManager.GetObject("audits_by_person", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audits_by_project {
            get {
                object obj = ResourceManager.GetObject("audits_by_project", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audits_by_template {
            get {
                object obj = ResourceManager.GetObject("audits_by_template", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audits_non_compliant_subcontractors {
            get {
                object obj = ResourceManager.GetObject("audits_non_compliant_subcontractors", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_chart_widget {
            get {
                object obj = ResourceManager.GetObject("bar_chart_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chart_placeholder {
            get {
                object obj = ResourceManager.GetObject("chart_placeholder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap column_chart_widget {
            get {
                object obj = ResourceManager.GetObject("column_chart_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_cash_position_table_talmera {
            get {
                object obj = ResourceManager.GetObject("cost_cash_position_table_talmera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_cashflow_summary_table {
            get {
                object obj = ResourceManager.GetObject("cost_cashflow_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_client_progress_claims_table {
            get {
                object obj = ResourceManager.GetObject("cost_client_progress_claims_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_key_stats_table {
            get {
                object obj = ResourceManager.GetObject("cost_key_stats_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_margin_summary_table {
            get {
                object obj = ResourceManager.GetObject("cost_margin_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_pg_summary_table {
            get {
                object obj = ResourceManager.GetObject("cost_pg_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_project_summary_table {
            get {
                object obj = ResourceManager.GetObject("cost_project_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_trade_summary_table {
            get {
                object obj = ResourceManager.GetObject("cost_trade_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_variations_summary_table {
            get {
                object obj = ResourceManager.GetObject("cost_variations_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap defect_close_out_time_by_company {
            get {
                object obj = ResourceManager.GetObject("defect_close_out_time_by_company", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap defect_close_rates_by_company {
            get {
                object obj = ResourceManager.GetObject("defect_close_rates_by_company", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap defects_by_project {
            get {
                object obj = ResourceManager.GetObject("defects_by_project", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon favicon {
            get {
                object obj = ResourceManager.GetObject("favicon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hours_summary_table {
            get {
                object obj = ResourceManager.GetObject("hours_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_archive_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_archive_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_archive_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_archive_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_arrow_blue_x24 {
            get {
                object obj = ResourceManager.GetObject("icon_arrow_blue_x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_arrow_grey_x24 {
            get {
                object obj = ResourceManager.GetObject("icon_arrow_grey_x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_calendar_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_calendar_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_calendar_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_calendar_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_chart_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_chart_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_chart_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_chart_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_download_blue_x16 {
            get {
                object obj = ResourceManager.GetObject("icon_download_blue_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_download_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_download_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_download_grey_x16 {
            get {
                object obj = ResourceManager.GetObject("icon_download_grey_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_download_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_download_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_info_circle_blue_x16 {
            get {
                object obj = ResourceManager.GetObject("icon_info_circle_blue_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_info_circle_grey_x16 {
            get {
                object obj = ResourceManager.GetObject("icon_info_circle_grey_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_project_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_project_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_project_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_project_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_refresh_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_refresh_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_refresh_grey_x32 {
            get {
                object obj = ResourceManager.GetObject("icon_refresh_grey_x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_refresh_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_refresh_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_settings_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_settings_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_settings_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_settings_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_upload_blue_x16 {
            get {
                object obj = ResourceManager.GetObject("icon_upload_blue_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_upload_blue_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_upload_blue_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_upload_grey_x16 {
            get {
                object obj = ResourceManager.GetObject("icon_upload_grey_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_upload_grey_x64 {
            get {
                object obj = ResourceManager.GetObject("icon_upload_grey_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_by_person {
            get {
                object obj = ResourceManager.GetObject("incidents_by_person", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_by_person_reported_by {
            get {
                object obj = ResourceManager.GetObject("incidents_by_person_reported_by", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_how_we_are_hurting {
            get {
                object obj = ResourceManager.GetObject("incidents_how_we_are_hurting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_over_time_by_category {
            get {
                object obj = ResourceManager.GetObject("incidents_over_time_by_category", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_over_time_by_cause_agency {
            get {
                object obj = ResourceManager.GetObject("incidents_over_time_by_cause_agency", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_over_time_by_cause_reason {
            get {
                object obj = ResourceManager.GetObject("incidents_over_time_by_cause_reason", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_over_time_by_subcontractor {
            get {
                object obj = ResourceManager.GetObject("incidents_over_time_by_subcontractor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_over_time_by_trifr {
            get {
                object obj = ResourceManager.GetObject("incidents_over_time_by_trifr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_portfolio_list {
            get {
                object obj = ResourceManager.GetObject("incidents_portfolio_list", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap incidents_when_we_are_hurting {
            get {
                object obj = ResourceManager.GetObject("incidents_when_we_are_hurting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap injuries_by_body_part {
            get {
                object obj = ResourceManager.GetObject("injuries_by_body_part", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap leading_vs_lagging_incidents {
            get {
                object obj = ResourceManager.GetObject("leading_vs_lagging_incidents", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap list_view_widget {
            get {
                object obj = ResourceManager.GetObject("list_view_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap metric_widgets {
            get {
                object obj = ResourceManager.GetObject("metric_widgets", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap overdue_v_on_time_defects_by_company {
            get {
                object obj = ResourceManager.GetObject("overdue_v_on_time_defects_by_company", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pie_chart_widget {
            get {
                object obj = ResourceManager.GetObject("pie_chart_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_progress_licence {
            get {
                object obj = ResourceManager.GetObject("project_progress_licence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_progress_over_time {
            get {
                object obj = ResourceManager.GetObject("project_progress_over_time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_summary {
            get {
                object obj = ResourceManager.GetObject("project_summary", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_time_overview {
            get {
                object obj = ResourceManager.GetObject("project_time_overview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_time_overview_chart {
            get {
                object obj = ResourceManager.GetObject("project_time_overview_chart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_time_overview_metric {
            get {
                object obj = ResourceManager.GetObject("project_time_overview_metric", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap project_time_task_list {
            get {
                object obj = ResourceManager.GetObject("project_time_task_list", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap projects_with_people_not_inducted {
            get {
                object obj = ResourceManager.GetObject("projects_with_people_not_inducted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap raised_v_closed_defects_over_time {
            get {
                object obj = ResourceManager.GetObject("raised_v_closed_defects_over_time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rfi_consultant_queries {
            get {
                object obj = ResourceManager.GetObject("rfi_consultant_queries", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rfi_list {
            get {
                object obj = ResourceManager.GetObject("rfi_list", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rfi_status {
            get {
                object obj = ResourceManager.GetObject("rfi_status", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap risks_and_opportunities_details_list {
            get {
                object obj = ResourceManager.GetObject("risks_and_opportunities_details_list", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap risks_and_opportunities_summary {
            get {
                object obj = ResourceManager.GetObject("risks_and_opportunities_summary", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scatter_chart_widget {
            get {
                object obj = ResourceManager.GetObject("scatter_chart_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap talmera_deliverables_summary_table {
            get {
                object obj = ResourceManager.GetObject("talmera_deliverables_summary_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap time_key_dates_table {
            get {
                object obj = ResourceManager.GetObject("time_key_dates_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap time_key_milestones_table {
            get {
                object obj = ResourceManager.GetObject("time_key_milestones_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap time_progress_chart_widget {
            get {
                object obj = ResourceManager.GetObject("time_progress_chart_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap time_series_chart_widget {
            get {
                object obj = ResourceManager.GetObject("time_series_chart_widget", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
