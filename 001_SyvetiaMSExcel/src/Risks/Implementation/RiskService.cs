/*
 * Reads risk or opportunity records out of an Excel range using a column mapping, and builds the
 * text users see before a sync. GetRiskFromRow is the core: it fills a SyncRiskOrOpportunityModel
 * with defaults, overwrites each mapped property from its column by parsing it as an enum, a
 * decimal or a string according to the property type, and can write a new unique ID back into the
 * sheet. The preview and the confirm message both probe six rows from DataStartsAtRowNumber for
 * one with a description and list that record's non-null properties by reflection.
 * GetRisksOrOpportunitiesFromCurrentSheet walks every row, dropping blank rows and reporting rows
 * that have no ID. The worksheet's type comes from its "SyvetiaRODataType" custom property and is
 * matched against the stored document configuration.
 */
namespace Syvetia.MSExcel.Risks.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    using Syvetia.MSExcel.Data;
    using Syvetia.MSExcel.Enums;
    using Syvetia.MSExcel.Models;
    using Syvetia.MSExcel.Models.Risks;
    using Syvetia.Office.Common;
    using Syvetia.Office.Common.API.Models.Contacts;
    using Syvetia.Office.Common.Data;
    using Syvetia.Office.Common.Extensions;

    using Microsoft.Office.Interop.Excel;

    using Unity;

    public class RiskService : IRiskService
    {
        #region Properties

        /// <summary>
        /// Unity fills these properties when it resolves the service; an instance created with new
        /// has them null, and the full sheet read and the configuration check would then throw.
        /// </summary>
        [Dependency]
        public IDocumentDataManager DocumentDataManager { get; set; }

        [Dependency]
        public IUserDataManager UserDataManager { get; set; }

        #endregion

        #region Public Methods and Operators

        public void GeneratePreview(
            Microsoft.Office.Interop.Excel.Range range,
            ExcelWorksheetConfiguration configuration,
            StringBuilder stringBuilder)
        {
            var startRow = configuration.DataStartsAtRowNumber;

            SyncRiskOrOpportunityModel sampleRecord = null;

            // Allow 5 rows for variations of data setup
            // i.e. Users exporting from company risk register may have blank rows at the start
            for (int rowNum = startRow; rowNum <= startRow + 5; rowNum++)
            {
                // userData is null and ID generation is off, so probing never writes into the
                // sheet or sets CreatedBy; with DataStartsAtRowNumber 2 the rows tried are 2
                // through 7.
                sampleRecord = this.GetRiskFromRow(range, rowNum, configuration, null, false);
                if (!string.IsNullOrWhiteSpace(sampleRecord.Description))
                {
                    // Found a row with data stop trying
                    break;
                }

                // No Description for here keep trying to find a suitable record
                sampleRecord = null;
            }

            // Reached when all six probed rows have a blank description.
            if (sampleRecord == null)
            {
                stringBuilder.AppendLine(
                    "We could not find any valid records in the first few rows of data. Please check your configuration.");
                return;
            }

            // Here any ID read from the sheet is replaced by the placeholder whenever the plugin
            // manages IDs, whereas the confirm message keeps a non-blank ID.
            if (configuration.AllowPluginToManageUniqueId)
            {
                sampleRecord.VendorCode = "[Managed by Syvetia]";
            }

            // Dynamically read the record and produce the strings for the preview
            var type = typeof(SyncRiskOrOpportunityModel);
            // GetProperties gives no guaranteed order, so preview lines follow reflection order
            // rather than the column mapping.
            var properties = type.GetProperties();

            // Skip the status property when generating the preview - it is used for database purposes only
            foreach (var field in properties.Where(x => x.Name != nameof(SyncRiskOrOpportunityModel.Status)))
            {
                var fieldName = field.Name;
                var fieldValue = field.GetValue(sampleRecord);
                // Unmapped strings and decimals stay null and are left out; defaults set in
                // GetRiskFromRow, such as Category "General" and AcceptedStatus Active, are never
                // null and so always appear.
                if (fieldValue == null)
                {
                    continue;
                }

                var columnName = this.GetPropertyName(fieldName);
                var value = this.GetPropertyValue(field, fieldValue);
                stringBuilder.AppendLine($"{columnName}: {value}");
            }
        }

        public StringBuilder GenerateSyncConfirmMessage(
            Microsoft.Office.Interop.Excel.Range range,
            ExcelWorksheetConfiguration configuration,
            string projectName,
            DateTime asAtDate)
        {
            var stringBuilder = new StringBuilder();

            var startRow = configuration.DataStartsAtRowNumber;

            SyncRiskOrOpportunityModel sampleRecord = null;

            // Allow 5 rows for variations of data setup
            // i.e. Users exporting from company risk register may have blank rows at the start
            for (int rowNum = startRow; rowNum <= startRow + 5; rowNum++)
            {
                sampleRecord = this.GetRiskFromRow(range, rowNum, configuration, null, false);
                if (!string.IsNullOrWhiteSpace(sampleRecord.Description))
                {
                    // Found a row with data stop trying
                    break;
                }

                // No Description for here keep trying to find a suitable record
                sampleRecord = null;
            }

            if (sampleRecord == null)
            {
                stringBuilder.AppendLine(
                    "We could not find any valid records in the first few rows of data. Please check your configuration.");
                return stringBuilder;
            }

            // The header is written only after a sample record is found; the date shows an
            // abbreviated day name, an unpadded day, an abbreviated month and a four-digit year.
            stringBuilder.AppendLine(
                "Please review and confirm the following sync details are correct. Ensure all details for the first item are correct - if not you may need to update the column configuration.")
                .AppendLine()
                .Append("Project:\t\t")
                .AppendLine(projectName)
                .Append("Reporting date:\t")
                .AppendLine(asAtDate.ToString("ddd, d MMM yyyy"))
                .Append("Type:\t\t")
                .AppendLine(configuration.Type.ToString())
                .AppendLine()
                .AppendLine("First Item");

            // Only a blank ID is replaced by the placeholder here, so a row that already carries
            // an ID shows its real value.
            if (string.IsNullOrWhiteSpace(sampleRecord.VendorCode) && configuration.AllowPluginToManageUniqueId)
            {
                sampleRecord.VendorCode = "[Managed by Syvetia]";
            }

            // Each label is cut or padded to 18 characters and followed by a tab so the values
            // line up; see GetTruncatedAndPaddedPropertyName.
            int maxLength = 18;

            // Dynamically read the record and produce the strings for the preview
            var type = typeof(SyncRiskOrOpportunityModel);
            var properties = type.GetProperties();

            // Skip the status property when generating the preview - it is used for database purposes only
            foreach (var field in properties.Where(x => x.Name != nameof(SyncRiskOrOpportunityModel.Status)))
            {
                var fieldName = field.Name;
                var fieldValue = field.GetValue(sampleRecord);
                if (fieldValue == null)
                {
                    continue;
                }

                var columnName = this.GetPropertyName(fieldName);
                var value = this.GetPropertyValue(field, fieldValue);

                // The row number gets a fixed label instead of the name GetPropertyName would
                // derive.
                if (field.Name == nameof(SyncRiskOrOpportunityModel.ExcelRowNumber))
                {
                    stringBuilder.Append(this.GetTruncatedAndPaddedPropertyName("Row Number", maxLength)).AppendLine(value);
                }
                else
                {
                    stringBuilder.Append(this.GetTruncatedAndPaddedPropertyName(columnName, maxLength)).AppendLine(value);
                }
            }

            return stringBuilder;
        }

        public List<SyncRiskOrOpportunityModel> GetRisksOrOpportunitiesFromCurrentSheet(
            Microsoft.Office.Interop.Excel.Range range,
            ExcelWorksheetConfiguration configuration,
            bool shouldGenerateVendorCodes,
            out List<int?> skippedRecords)
        {
            // Loaded once for the whole sheet; its UserId becomes CreatedBy on every parsed row.
            var userData = this.UserDataManager.GetUserData();

            var startRow = configuration.DataStartsAtRowNumber;
            // Rows are addressed relative to the range, so with a 50-row range and data starting
            // at row 2, rows 2 through 50 are read.
            var endRow = range.Rows.Count;

            var records = new List<SyncRiskOrOpportunityModel>();
            skippedRecords = new List<int?>();

            for (int rowNum = startRow; rowNum <= endRow; rowNum++)
            {
                // With shouldGenerateVendorCodes true, GetRiskFromRow may write new IDs into the
                // sheet during this loop, before the list is returned.
                var parsedObject = this.GetRiskFromRow(range, rowNum, configuration, userData, shouldGenerateVendorCodes);
                // A wholly blank row is not reported as skipped; the description check drops it.
                if (string.IsNullOrWhiteSpace(parsedObject.VendorCode) && !configuration.AllowPluginToManageUniqueId
                    && !string.IsNullOrWhiteSpace(parsedObject.Description))
                {
                    // A row with content but no ID is reported only when the plugin does not
                    // manage IDs; otherwise such rows are kept, with or without a generated ID.
                    skippedRecords.Add(parsedObject.ExcelRowNumber);
                    continue;
                }

                // Disregard any rows that have no description
                if (string.IsNullOrWhiteSpace(parsedObject.Description))
                {
                    continue;
                }

                records.Add(parsedObject);
            }

            return records;
        }

        public bool WorksheetHasRiskOrOpportunityConfiguration(Worksheet worksheet)
        {
            if (worksheet == null)
            {
                return false;
            }

            // A sheet without a readable type property is treated as having no configuration.
            var type = this.GetRiskOrOpportunityTypeFromWorksheet(worksheet);
            if (type == null)
            {
                return false;
            }

            var worksheetType = this.MapRiskTypeToWorksheetType(type.Value);

            var documentData = this.DocumentDataManager.LoadActiveDocumentData();
            // Only the worksheet type is compared, so any stored configuration of that type is
            // enough, whatever its fields; with no active document data the result is false.
            var configForWorksheet = documentData?.ConfigurationData.Find(x => x.Type == worksheetType);
            return configForWorksheet != null;
        }

        #endregion
        
        public ExcelWorksheetType MapRiskTypeToWorksheetType(RiskOrOpportunityType riskType)
        {
            // Every value other than Opportunity maps to the Risks worksheet type; MapToRiskType
            // inside GetRiskFromRow maps the other way.
            if (riskType == RiskOrOpportunityType.Opportunity)
            {
                return ExcelWorksheetType.Opportunities;
            }

            return ExcelWorksheetType.Risks;
        }

        /// <summary>
        /// Returns null when the "SyvetiaRODataType" property is missing, is not a string, or does
        /// not parse. Enum.TryParse is case-sensitive here and also accepts numeric strings.
        /// </summary>
        public RiskOrOpportunityType? GetRiskOrOpportunityTypeFromWorksheet(Worksheet worksheet)
        {
            DebugLog.Log(">> GetRiskOrOpportunityTypeFromWorksheet");
            // The sheet's custom properties are walked until the first one whose name matches
            // exactly.
            var dataTypeProp = worksheet.CustomProperties.Cast<CustomProperty>().FirstOrDefault(x => x.Name == "SyvetiaRODataType");
            var dataType = dataTypeProp?.Value as string;
            if (dataType == null)
            {
                DebugLog.Log(">> GetRiskOrOpportunityTypeFromWorksheet DataType not in custom properties");
                return null;
            }

            if (!Enum.TryParse(dataType, out RiskOrOpportunityType parsedDataType))
            {
                DebugLog.Log(">> GetRiskOrOpportunityTypeFromWorksheet Error parsing DataType");
                return null;
            }

            DebugLog.Log($">> GetRiskOrOpportunityTypeFromWorksheet parsed data type {parsedDataType}");

            return parsedDataType;
        }

        /// <summary>
        /// Each call builds a fresh model; when userData is null, CreatedBy stays unset.
        /// </summary>
        private SyncRiskOrOpportunityModel GetRiskFromRow(
            Microsoft.Office.Interop.Excel.Range cells,
            int rowNum,
            ExcelWorksheetConfiguration configuration,
            UserData userData,
            bool shouldGenerateVendorCode)
        {
            RiskOrOpportunityType MapToRiskType(ExcelWorksheetType worksheetType)
            {
                if (worksheetType == ExcelWorksheetType.Opportunities)
                {
                    return RiskOrOpportunityType.Opportunity;
                }

                return RiskOrOpportunityType.Risk;
            }

            // These defaults last only for properties without a mapped column; a mapped column
            // overwrites them, so an empty cell in a mapped Category column leaves Category null
            // rather than "General".
            var model = new SyncRiskOrOpportunityModel
                            {
                                Status = RiskStatus.Accepted,
                                AcceptedStatus = RiskAcceptedStatus.Active,
                                ExcelRowNumber = rowNum,
                                Type = MapToRiskType(configuration.Type),
                                Category = "General"
                            };

            if (userData != null)
            {
                model.CreatedBy = new SyncPersonReferenceModel { Id = userData.UserId };
            }

            foreach (var configField in configuration.Fields)
            {
                // A null ColumnIndex means the field was left unmapped; two fields mapped to the
                // same column are both read from it.
                if (configField.ColumnIndex == null)
                {
                    // Field not mapped - skipping
                    continue;
                }

                // FieldName has to equal a property name of SyncRiskOrOpportunityModel, as the
                // names listed by GetAvailableRiskFields do.
                var property = typeof(SyncRiskOrOpportunityModel).GetProperty(configField.FieldName);

                // The property type picks the parser and its fallback: unreadable likelihood and
                // impact cells become Unknown, and an unreadable accepted status becomes Active.
                if (property.PropertyType == typeof(RiskLikelihood))
                {
                    // Parse
                    property.SetValue(
                        model,
                        this.ParseEnum(
                            cells,
                            rowNum,
                            configField.ColumnIndex.Value,
                            RiskLikelihood.Unknown));
                }
                else if (property.PropertyType == typeof(RiskImpact))
                {
                    // Parse
                    property.SetValue(
                        model,
                        this.ParseEnum(
                            cells,
                            rowNum,
                            configField.ColumnIndex.Value,
                            RiskImpact.Unknown));
                }
                else if (property.PropertyType == typeof(RiskAcceptedStatus))
                {
                    // Parse
                    property.SetValue(
                        model,
                        this.ParseEnum(
                            cells,
                            rowNum,
                            configField.ColumnIndex.Value,
                            RiskAcceptedStatus.Active));
                }
                else if (property.PropertyType == typeof(decimal?))
                {
                    // Decimal or NULL
                    property.SetValue(
                        model,
                        this.GetDecimalValue(
                            cells,
                            rowNum,
                            configField.ColumnIndex.Value));
                }
                else
                {
                    // Every other mapped property, such as Description, Cause or VendorCode,
                    // receives the cell as text; numbers and dates arrive in their ToString form.
                    property.SetValue(
                        model,
                        this.GetStringValue(
                            cells,
                            rowNum,
                            configField.ColumnIndex.Value));
                }
            }

            // A new ID is created only when all of these hold: VendorCode is mapped to a column, the
            // plugin manages IDs, the caller asks, the ID is blank, and the row has a description.
            // So blank rows never get one.
            var uniqueIdConfigurationField =
                configuration.Fields.FirstOrDefault(x => x.FieldName == nameof(SyncRiskOrOpportunityModel.VendorCode));
            if (uniqueIdConfigurationField?.ColumnIndex != null
                && configuration.AllowPluginToManageUniqueId
                && shouldGenerateVendorCode
                && string.IsNullOrWhiteSpace(model.VendorCode)
                && !string.IsNullOrWhiteSpace(model.Description))
            {
                // This is a new record - populate the uniqueId
                var uniqueId = Guid.NewGuid().ToString("n");
                // The "n" format gives 32 hexadecimal digits without hyphens.
                model.VendorCode = uniqueId;
                // The ID is written into the sheet as well as the model, so the next read finds it
                // and no second ID is generated for the row.
                cells.Cells[rowNum, uniqueIdConfigurationField.ColumnIndex.Value] = uniqueId;
            }

            return model;
        }

        /// <summary>
        /// Checks that Description and VendorCode are each mapped to a column. A null configuration
        /// is invalid.
        /// </summary>
        public bool ValidateConfiguration(ExcelWorksheetConfiguration configuration)
        {
            if (configuration != null)
            {
                // Field names are compared as exact strings, the same values nameof gives in
                // GetAvailableRiskFields.
                var hasDescription = configuration.Fields.Any(x => x.FieldName == "Description" && x.ColumnIndex != null);
                var hasVendorCode = configuration.Fields.Any(x => x.FieldName == "VendorCode" && x.ColumnIndex != null);
                return hasDescription && hasVendorCode;
            }

            return false;
        }

        private string GetPropertyName(string propertyName)
        {
            // The two special names match the labels offered in GetAvailableRiskFields; every
            // other name is split by the string extension.
            switch (propertyName)
            {
                case nameof(SyncRiskOrOpportunityModel.VendorCode):
                    return "Unique ID";
                case nameof(SyncRiskOrOpportunityModel.AcceptedStatus):
                    return "Status";
                default:
                    return propertyName.ExpandStringByCapitalLetters();
            }
        }

        public string GetPropertyValue(System.Reflection.PropertyInfo property, object value)
        {
            if (value == null)
            {
                return null;
            }

            // Only these three enum types are shown by their description; other values, including
            // the Type enum, use ToString, and decimals and dates format by the current culture.
            if (value is RiskImpact)
            {
                return ((RiskImpact)value).GetEnumDescription();
            }

            if (value is RiskLikelihood)
            {
                return ((RiskLikelihood)value).GetEnumDescription();
            }

            if (value is RiskAcceptedStatus)
            {
                return ((RiskAcceptedStatus)value).GetEnumDescription();
            }

            return value.ToString();
        }

        #region Helpers

        private string GetStringValue(Range range, int rowIndex, int columnIndex)
        {
            // The indexer is relative to the range's top-left cell. Value is tried before Value2
            // so a date cell yields a DateTime rather than its serial number; Value2 is read only
            // when Value is null.
            var cell = range[rowIndex, columnIndex] as Range;
            var value = cell?.Value ?? cell?.Value2;

            if (value is string)
            {
                return value as string;
            }

            // An empty cell gives null, which callers treat as no value.
            return value?.ToString();
        }
        
        /// <summary>
        /// Tries up to three readings of the cell text in turn, member name or number, alternate
        /// name, then a leading number, and returns defaultValue for a blank cell or when none
        /// fits.
        /// </summary>
        private T ParseEnum<T>(Range range, int rowIndex, int columnIndex, T defaultValue)
            where T : struct
        {
            var cellText = this.GetStringValue(range, rowIndex, columnIndex);
            if (string.IsNullOrWhiteSpace(cellText))
            {
                // No value set
                return defaultValue;
            }

            var enumType = typeof(T);

            // A plain number such as "3" is accepted by Enum.TryParse at this step only when it is a
            // defined value.
            if (Enum.TryParse(cellText, ignoreCase: true, result: out T result) && Enum.IsDefined(enumType, result))
            {
                // We have a valid enum value - return it
                return result;
            }

            // Second reading: compare the text, ignoring case, with the AlternateEnumName
            // attributes of each member, returning the first member in value order that lists it.
            foreach (T value in Enum.GetValues(enumType).Cast<T>())
            {
                var alternateNamesFromAttribute =
                    (AlternateEnumNameAttribute[])enumType.GetField(value.ToString()).GetCustomAttributes(
                        typeof(AlternateEnumNameAttribute),
                        false);

                if (alternateNamesFromAttribute != null)
                {
                    var match = alternateNamesFromAttribute.Any(
                        x => string.Equals(x.Name, cellText, StringComparison.InvariantCultureIgnoreCase));

                    if (match)
                    {
                        return value;
                    }
                }
            }

            // Third reading: the text must start with digits followed by a space, so "2 - Minor"
            // and "2 Minor" both give 2, while a bare number that failed the first reading does
            // not match and ends at the default.
            var regexResult = Regex.Match(cellText, @"^(\d+) (- )?(.*)$");
            // A run of digits too long for an int fails int.TryParse and also falls through to the
            // default.
            if (regexResult.Success)
            {
                // We have a text value like "1 - Very Unlikely" or "1 - Insignificant"
                // Check that the text isn't a descriptor. Check that the integer is a valid value i.e. no value outside of the range expected
                if (int.TryParse(regexResult.Groups[1].Value, out int intValue))
                {
                    // Converted through Convert.ToInt32, so byte- and int-backed enums alike work. Any
                    // number from 0 to the largest defined value passes, even one with no named member.
                    var maximumEnumValue = Enum.GetValues(enumType).Cast<object>().Max(Convert.ToInt32);
                    // With a largest defined value of 5, "7 - Extreme" returns defaultValue.
                    if (intValue < 0 || intValue > maximumEnumValue)
                    {
                        return defaultValue;
                    }

                    return (T)Enum.ToObject(enumType, intValue);
                }
            }

            // No mapping - just return default
            return defaultValue;
        }
        
        private decimal? GetDecimalValue(Range range, int rowIndex, int columnIndex)
        {
            var cell = range[rowIndex, columnIndex] as Range;
            // Only Value2 is read, so a date cell comes through as its serial number and becomes
            // that decimal.
            var value = cell?.Value2;
            if (value == null)
            {
                return null;
            }

            if (value is string)
            {
                // Text is parsed with the current culture's number format; text that does not
                // parse gives null, not zero.
                if (decimal.TryParse(value as string, out decimal res))
                {
                    return res;
                }

                // Not able to be converted to a string - return null
                return null;
            }

            // Any non-string Value2 is cast to double; a value of another type, such as a boolean,
            // or a double too large for decimal throws and becomes null.
            try
            {
                // This should be a number - convert
                return Convert.ToDecimal((double)value);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        public List<DataField> GetAvailableRiskFields()
        {
            // The first entry, with an empty FieldName, is the placeholder for a column left
            // unmapped; the other FieldName values are the property names GetRiskFromRow looks up,
            // and the VendorCode and AcceptedStatus labels match GetPropertyName.
            return new List<DataField>
                       {
                           new DataField(string.Empty, "Choose a field..."),
                           new DataField(nameof(SyncRiskOrOpportunityModel.Description), "Description"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.Category), "Category"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.VendorCode), "Unique ID"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.AcceptedStatus), "Status"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.Cause), "Cause"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.Impact), "Impact / Severity"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.Likelihood), "Likelihood"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.CommentsOrMitigation), "Comments or Mitigation Strategy"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.MitigationStatus), "Mitigation Status or Outcome"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.ResidualRiskImpact), "Residual Impact / Severity"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.ResidualRiskLikelihood), "Residual Likelihood"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.MinimumPerceivedValue), "Min Perceived Value"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.MaximumPerceivedValue), "Max Perceived Value"),
                           new DataField(nameof(SyncRiskOrOpportunityModel.ExpectedValue), "Expected Value")
                       };
        }

        private string GetTruncatedAndPaddedPropertyName(string propertyName, int maxLength)
        {
            var delimiter = ":";
            // With maxLength 18, "Description" becomes "Description:" padded to 18 characters, and
            // a 20-character name keeps its first 17 characters plus the colon; the tab added
            // afterwards falls outside the 18.
            var text = propertyName.Length + delimiter.Length <= maxLength
                           ? propertyName + delimiter
                           : propertyName.Substring(0, maxLength - delimiter.Length) + delimiter;

            return text.PadRight(maxLength) + "\t";
        }
    }
}
