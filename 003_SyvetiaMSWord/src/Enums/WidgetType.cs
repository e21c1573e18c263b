namespace Syvetia.MSWord.Enums
{
    /// <summary>
    /// Widget type ids of audit report widgets whose from or to date does not apply. No widget of
    /// the Syvetia catalogue has these ids, so they are negative.
    /// </summary>
    public enum WidgetType
    {
        AuditCriterionChanges = -1,
        AuditEvaluationDetailHistory = -2,
        AuditDataBenchmarkReport = -3,
        AuditDataBenchmarkRiskReport = -4,
        AuditDataBenchmarkMaterialityReport = -5,
        AuditDataBenchmarkArsProject = -6,
        AuditPerformanceMateriality = -7,
        AuditMaterialityCalculation = -8,
        AuditAccountDetails = -9,
        AuditAccountSummary = -10,
        FinancialStatementRightsideComparison = -11
    }
}
