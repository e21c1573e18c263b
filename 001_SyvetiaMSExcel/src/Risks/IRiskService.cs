/*
 * Declares the risk and opportunity work done against Excel worksheets. It covers validating a
 * worksheet configuration, building preview and sync-confirmation text for a range, reading sync
 * models from a range, and detecting a worksheet's risk or opportunity setup.
 */
using Syvetia.MSExcel.Enums;
using Syvetia.MSExcel.Models;
using Syvetia.MSExcel.Models.Risks;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Text;

namespace Syvetia.MSExcel.Risks
{
    public interface IRiskService
    {
        bool ValidateConfiguration(ExcelWorksheetConfiguration configuration);
        /// <summary>
        /// Appends the preview to the caller's StringBuilder, while GenerateSyncConfirmMessage
        /// returns a StringBuilder of its own.
        /// </summary>
        void GeneratePreview(Range range, ExcelWorksheetConfiguration configuration, StringBuilder stringBuilder);
        StringBuilder GenerateSyncConfirmMessage(Range range, ExcelWorksheetConfiguration configuration, string projectName, DateTime asAtDate);
        List<DataField> GetAvailableRiskFields();
        /// <summary>
        /// Along with the models, hands back the skipped records as nullable ints through the out
        /// list.
        /// </summary>
        List<SyncRiskOrOpportunityModel> GetRisksOrOpportunitiesFromCurrentSheet(Range range, ExcelWorksheetConfiguration configuration, bool shouldGenerateVendorCodes, out List<int?> skippedRecords);
        RiskOrOpportunityType? GetRiskOrOpportunityTypeFromWorksheet(Worksheet worksheet);
        ExcelWorksheetType MapRiskTypeToWorksheetType(RiskOrOpportunityType riskType);
        bool WorksheetHasRiskOrOpportunityConfiguration(Worksheet worksheet);
    }
}
