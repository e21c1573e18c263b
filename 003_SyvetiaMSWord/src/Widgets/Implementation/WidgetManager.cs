/*
 * Places report widgets in the active Word document and keeps them findable. A new widget first
 * gets a loading text at the selection, held in memory under a new GUID. When the response
 * arrives, InsertTable or InsertChart swaps that text for tables carrying the id in their
 * description or for a picture carrying it in its alternative text. A refresh rebuilds the request
 * from the stored options and the document data, fetches again from the API, and makes the Word
 * edits on the pane's UI thread. The stored table settings say how far a widget's title, footer
 * and trailing paragraph reach around its tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.API.Widgets.Tables;
using Syvetia.MSWord.ContentBuilders;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Implementation;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Widgets.Models;
using Syvetia.Office.Common.Extensions;
using Unity;
using Task = System.Threading.Tasks.Task;

namespace Syvetia.MSWord.Widgets.Implementation
{
    public class WidgetManager : ComBase, IWidgetManager
    {
        /// <summary>
        /// Point sizes passed to the table builder for table titles and footers.
        /// </summary>
        private const float TitleFontSize = 12f;
        private const float FooterFontSize = 8f;

        /// <summary>
        /// The loading texts of widgets being inserted, by widget id.
        /// </summary>
        private readonly Dictionary<string, Range> _placeholders = new Dictionary<string, Range>();

        [Dependency]
        public IDocumentDataManager DocumentDataManager { get; set; }
        [Dependency]
        public IGetWidgetRequestBuilder GetWidgetRequestBuilder { get; set; }
        [Dependency]
        public ISyvetiaApiClient SyvetiaApiClient { get; set; }
        [Dependency]
        public ITableBuilder TableBuilder { get; set; }

        public string InsertWidgetPlaceholder(string widgetName)
        {
            var document = WordApp.ActiveDocument;
            if (document == null)
            {
                return null;
            }

            // a report's settings and widgets are only saved in documents marked as reports
            if (!DocumentDataManager.DocumentIsSyvetiaReport(document))
            {
                DocumentDataManager.MarkDocumentAsSyvetiaReport(document);
            }

            var range = WordApp.Selection.Range;
            // Collapsing to the end keeps any selected text: the loading text goes after it
            // instead of replacing it.
            range.Collapse(WdCollapseDirection.wdCollapseEnd);
            // Setting Text makes the range cover the new text, so the whole loading text can be
            // replaced or deleted later.
            range.Text = $"Loading {widgetName}...";

            // A GUID string keeps widget ids distinct without any counter.
            var widgetId = Guid.NewGuid().ToString();
            // Kept only in memory, so a placeholder not yet filled cannot be found by id once this
            // instance is gone.
            _placeholders[widgetId] = range;
            return widgetId;
        }

        public void InsertTable(string widgetId, TableWidgetResponse response)
        {
            // An id with no pending placeholder, because it was already filled or removed, is
            // ignored, so a late response does nothing.
            if (_placeholders.TryGetValue(widgetId, out var range))
            {
                _placeholders.Remove(widgetId);
                // Null because there is no older table whose settings should carry over.
                InsertTables(range, widgetId, response, null);
            }
        }

        public void InsertChart(string widgetId, byte[] image)
        {
            if (_placeholders.TryGetValue(widgetId, out var range))
            {
                _placeholders.Remove(widgetId);
                // The alternative text is what FindWidgetRange, GetSelectedWidgetId and chart
                // refreshes match the picture by.
                AddPicture(range, image).AlternativeText = widgetId;
            }
        }

        public void RemoveWidget(string widgetId)
        {
            if (widgetId == null)
            {
                return;
            }

            // A widget that is still loading has only its placeholder text to delete.
            if (_placeholders.TryGetValue(widgetId, out var range))
            {
                _placeholders.Remove(widgetId);
                range.Delete();
                return;
            }

            var widgetData = DocumentDataManager.GetActiveDocumentData().Widgets.FirstOrDefault(x => x.Id == widgetId);
            // Without stored options the table settings are null, so only the tables and the
            // paragraph after them are deleted, not a title or footer; an id found nowhere deletes
            // nothing.
            FindWidgetRange(WordApp.ActiveDocument, widgetId, widgetData?.TableSettings)?.Delete();
        }

        public string GetSelectedWidgetId()
        {
            var selection = WordApp.Selection;
            // A table in the selection wins over a picture, and only the first of each is checked.
            var descriptor = selection.Tables.Count > 0
                ? selection.Tables[1].Descr
                : selection.InlineShapes.Count > 0 ? selection.InlineShapes[1].AlternativeText : null;

            // tables and pictures that are not widgets of this report have no id of its widgets
            var documentData = DocumentDataManager.GetActiveDocumentData();
            return documentData.Widgets.Any(x => x.Id == descriptor) ? descriptor : null;
        }

        public async Task RefreshCurrentlySelectedWidget(IWidgetData widgetData, Control pane)
        {
            // The refresh runs first, so a failed request throws before the stored options are
            // replaced.
            await RefreshWidget(widgetData, pane);

            // the edited options replace the widget's stored ones
            var widgets = DocumentDataManager.GetActiveDocumentData().Widgets;
            var index = widgets.FindIndex(x => x.Id == widgetData.Id);
            // An id not found in the document data gives -1, and then nothing is stored.
            if (index >= 0)
            {
                widgets[index] = widgetData.Clone();
            }
        }

        public async Task RefreshAllWidgets(Control pane)
        {
            var documentData = DocumentDataManager.GetActiveDocumentData();
            // ToList takes a snapshot, so the loop is not broken if the list changes during an
            // await; widgets are refreshed one after another.
            foreach (var widgetData in documentData.Widgets.ToList())
            {
                await RefreshWidget(widgetData, pane);
            }
        }

        /// <summary>
        /// Requests the widget again (with the report's current projects and dates where it uses
        /// them) and replaces its content in the document. A widget no longer in the document is
        /// left out.
        /// </summary>
        private async Task RefreshWidget(IWidgetData widgetData, Control pane)
        {
            var documentData = DocumentDataManager.GetActiveDocumentData();
            var request = GetWidgetRequestBuilder.BuildRequest(widgetData, documentData);

            if (request.IsTableWidget)
            {
                var response = await SyvetiaApiClient.GetTableWidget(request);
                // Word is changed only on the pane's UI thread, because the code after the await
                // may run on another thread.
                pane.InvokeIfRequired(() =>
                {
                    var document = WordApp.ActiveDocument;
                    // The old first table is looked up before it is replaced and passed on, so the
                    // new tables are built from its settings.
                    var existingTable = document.Tables.Cast<Table>().FirstOrDefault(x => x.Descr == widgetData.Id);
                    // The flags below are only updated after this synchronous Invoke, so the range
                    // is found with the layout currently in the document.
                    var range = FindWidgetRange(document, widgetData.Id, widgetData.TableSettings);
                    if (range == null)
                    {
                        return;
                    }
                    InsertTables(range, widgetData.Id, response, existingTable);
                });

                // Recorded for the next FindWidgetRange. For example, two tables with a title on
                // the first give HasMultipleTables and HasTableTitle true. Title and footer are
                // both taken from the first table.
                widgetData.TableSettings.HasMultipleTables = response.Tables.Count > 1;
                widgetData.TableSettings.HasTableTitle = !string.IsNullOrWhiteSpace(response.Tables.FirstOrDefault()?.Title);
                widgetData.TableSettings.HasTableFooter = !string.IsNullOrWhiteSpace(response.Tables.FirstOrDefault()?.Footer);
            }
            else
            {
                var image = await SyvetiaApiClient.GetChartWidget(request);
                pane.InvokeIfRequired(() =>
                {
                    // Only the first picture carrying the id is replaced.
                    var shape = WordApp.ActiveDocument.InlineShapes.Cast<InlineShape>().FirstOrDefault(x => x.AlternativeText == widgetData.Id);
                    if (shape == null)
                    {
                        return;
                    }
                    // the new picture keeps the alternative text and the size the user gave the old one
                    var shapeSettings = new InlineShapeSettings(shape);
                    // Adding over the old shape's range, which is not collapsed, replaces the old
                    // picture.
                    shapeSettings.CopySettingsTo(AddPicture(shape.Range, image));
                });
            }
        }

        /// <summary>
        /// The whole content of a widget: a picture, or its tables with the title before the
        /// first, the footer after the last and the empty paragraph the table builder adds.
        /// </summary>
        private static Range FindWidgetRange(Document document, string widgetId, TableWidgetSettings tableSettings)
        {
            // Every table of a multi-table widget carries the id, in document order, so the first
            // and last tables bound the content.
            var tables = document.Tables.Cast<Table>().Where(x => x.Descr == widgetId).ToList();
            if (!tables.Any())
            {
                return document.InlineShapes.Cast<InlineShape>().FirstOrDefault(x => x.AlternativeText == widgetId)?.Range;
            }

            var start = tables.First().Range;
            var end = tables.Last().Range;
            if (tableSettings?.HasTableTitle == true)
            {
                // The paragraph before the first table is the title; if there is none, the table's
                // start is kept.
                start = start.Previous(WdUnits.wdParagraph, 1) ?? start;
            }
            if (tableSettings?.HasTableFooter == true)
            {
                end = end.Next(WdUnits.wdParagraph, 1) ?? end;
            }
            // Applied in every case, so a titled widget with a footer spans title, tables, footer
            // and the next paragraph.
            end = end.Next(WdUnits.wdParagraph, 1) ?? end;

            return document.Range(start.Start, end.End);
        }

        /// <summary>
        /// Replaces the range with one flat OPC document per table, each carrying the widget id
        /// in its table description. No table at all gives one "No data available" table, so the
        /// widget can still be found.
        /// </summary>
        private void InsertTables(Range range, string widgetId, TableWidgetResponse response, Table existingTable)
        {
            var tables = response.Tables.Any() ? response.Tables : new List<TableModel> { new TableModel() };
            var first = true;
            foreach (var table in tables)
            {
                // The column count is the widest row, with each cell's ColSpan counted as at least
                // 1. Cells spanning 2, 1 and null give 4, and a table with no rows gives 1.
                var totalColumns = table.Rows.Select(row => row.Cells.Sum(cell => Math.Max(cell.ColSpan ?? 1, 1))).DefaultIfEmpty(1).Max();
                var xml = TableBuilder.GetTableXml(table, widgetId, totalColumns, new TableSettings(existingTable), table.Footer, TitleFontSize, FooterFontSize);
                // Only the first insert replaces the range's content; each later table goes in at
                // the range's collapsed end.
                if (!first)
                {
                    range.Collapse(WdCollapseDirection.wdCollapseEnd);
                }
                range.InsertXML(xml);
                first = false;
            }
        }

        private static InlineShape AddPicture(Range range, byte[] image)
        {
            // A unique temporary file, because AddPicture takes a file path rather than bytes.
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                File.WriteAllBytes(fileName, image);
                // LinkToFile false and SaveWithDocument true embed the picture, so the file can be
                // deleted straight away.
                return range.InlineShapes.AddPicture(fileName, false, true, range);
            }
            finally
            {
                // Runs even when AddPicture fails; File.Delete does nothing if the file was never
                // written.
                File.Delete(fileName);
            }
        }
    }
}
