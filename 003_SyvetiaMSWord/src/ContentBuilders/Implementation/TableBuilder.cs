/*
 * Turns a table model into a complete Word document and returns it as one flat OPC XML string.
 * GetTableXml creates a WordprocessingDocument over a memory stream. It writes an optional bold
 * title, a table built row by row, an optional grey footer and a trailing empty paragraph, then
 * disposes the document so the package is written out. BuildCellContent fills each cell using the
 * style helpers and, for image spans, adds an image part that a Drawing refers to by relationship
 * id. OpcToFlatOpc reopens the stream as a package, and GetContentsAsXml turns each part into one
 * pkg:part element.
 */
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Widgets.Models;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BlipFill = DocumentFormat.OpenXml.Drawing.Pictures.BlipFill;
using BottomBorder = DocumentFormat.OpenXml.Wordprocessing.BottomBorder;
using Break = DocumentFormat.OpenXml.Wordprocessing.Break;
using Color = DocumentFormat.OpenXml.Wordprocessing.Color;
using Drawing = DocumentFormat.OpenXml.Wordprocessing.Drawing;
using InsideHorizontalBorder = DocumentFormat.OpenXml.Wordprocessing.InsideHorizontalBorder;
using InsideVerticalBorder = DocumentFormat.OpenXml.Wordprocessing.InsideVerticalBorder;
using LeftBorder = DocumentFormat.OpenXml.Wordprocessing.LeftBorder;
using NonVisualDrawingProperties = DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties;
using NonVisualGraphicFrameDrawingProperties = DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties;
using NonVisualPictureDrawingProperties = DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties;
using NonVisualPictureProperties = DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using ParagraphProperties = DocumentFormat.OpenXml.Wordprocessing.ParagraphProperties;
using Picture = DocumentFormat.OpenXml.Drawing.Pictures.Picture;
using RightBorder = DocumentFormat.OpenXml.Wordprocessing.RightBorder;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;
using RunProperties = DocumentFormat.OpenXml.Wordprocessing.RunProperties;
using ShapeProperties = DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using TableBorderOptions = Syvetia.MSWord.API.Widgets.Presentation.TableBorderOptions;
using TableBorders = DocumentFormat.OpenXml.Wordprocessing.TableBorders;
using TableCell = DocumentFormat.OpenXml.Wordprocessing.TableCell;
using TableCellBorders = DocumentFormat.OpenXml.Wordprocessing.TableCellBorders;
using TableCellProperties = DocumentFormat.OpenXml.Wordprocessing.TableCellProperties;
using TableProperties = DocumentFormat.OpenXml.Wordprocessing.TableProperties;
using TableRow = DocumentFormat.OpenXml.Wordprocessing.TableRow;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
using TopBorder = DocumentFormat.OpenXml.Wordprocessing.TopBorder;

namespace Syvetia.MSWord.ContentBuilders.Implementation
{
    /// <summary>
    /// Holds no fields and every helper is static, so each call to GetTableXml works only on its
    /// own memory stream and document.
    /// </summary>
    public class TableBuilder : ITableBuilder
    {
        /// <summary>
        /// Generates a flat OPC xml representation of a word document that contains a table from the passed in arguments
        /// </summary>
        /// <param name="tableModel">The model containing data to add as a table to the word document</param>
        /// <param name="widgetDescriptor">The descriptor of the widget. i.e. Syvetia.IMean</param>
        /// <param name="totalColumns">The total columns within the model to include in the word table, i.e. 4</param>
        public string GetTableXml(API.Widgets.Tables.TableModel tableModel, string widgetDescriptor, int totalColumns, TableSettings tableSettings, string footerText, float titleFontSize, float footerFontSize)
        {
            // Starts the colour fallback chain: cell colour, then row colour, then this table
            // colour, which falls back to the hex default when the model gives none. Title and
            // footer sizes are doubled because FontSize counts half-points, so 12 becomes "24".
            // The string is formatted with the current culture.
            var borderColor = tableModel.BorderColour ?? "000000";
            var titleSize = Convert.ToString(titleFontSize * 2, CultureInfo.CurrentCulture);
            var footerSize = Convert.ToString(footerFontSize * 2, CultureInfo.CurrentCulture);

            // The stream outlives the document because the package is written into it on disposal
            // and read back afterwards, so it has to stay open until OpcToFlatOpc has run.
            using var mem = new MemoryStream();

            using var document = WordprocessingDocument.Create(mem, WordprocessingDocumentType.Document);
            // A new package has no main part, so the part and a Document with an empty Body must
            // exist before anything can be appended to the body.
            document.AddMainDocumentPart();

            document.MainDocumentPart.Document = new Document(new Body());

            // A missing or whitespace-only title produces no paragraph. Otherwise the title sits
            // directly above the table with zero space after it.
            if (!string.IsNullOrWhiteSpace(tableModel.Title))
            {
                document.MainDocumentPart.Document.Body.AppendChild(
                new Paragraph(
                    new ParagraphProperties(new SpacingBetweenLines() { After = "0" }),
                    new Run(
                        new RunProperties(new Bold(), new FontSize() { Val = titleSize }),
                        new Text(tableModel.Title)
                        )));
            }

            TableProperties tableProperties;
            // The table is attached to the body before it is filled, so it follows the title
            // paragraph and precedes the footer appended later.
            var table = document.MainDocumentPart.Document.Body.AppendChild(new Table());
            // Pct widths count fiftieths of a percent, so 5000 makes the table span the full text
            // width. TableLook flags only the first row for special formatting and turns banding
            // off. The descriptor is written into the table's description element.
            tableProperties = new TableProperties(
                    new TableWidth { Type = TableWidthUnitValues.Pct, Width = "5000" },
                    new TableLook()
                    {
                        FirstColumn = false,
                        LastColumn = false,
                        FirstRow = true,
                        LastRow = false,
                        NoVerticalBand = true,
                        NoHorizontalBand = true
                    },
                    new TableDescription() { Val = widgetDescriptor });

            // Table-level borders are built only for the flags set in the model. Each is a single
            // line of Size 4, counted in eighths of a point, so half a point, in the table colour.
            // For example, Top | Bottom gives two border elements and no side or inner lines.
            if (tableModel.Borders != TableBorderOptions.None)
            {
                var borders = new TableBorders();
                if (tableModel.Borders.HasFlag(TableBorderOptions.Top))
                {
                    borders.AppendChild(new TopBorder() { Color = borderColor, Size = 4, Val = BorderValues.Single });
                }
                if (tableModel.Borders.HasFlag(TableBorderOptions.Bottom))
                {
                    borders.AppendChild(new BottomBorder() { Color = borderColor, Size = 4, Val = BorderValues.Single });
                }
                if (tableModel.Borders.HasFlag(TableBorderOptions.Left))
                {
                    borders.AppendChild(new LeftBorder() { Color = borderColor, Size = 4, Val = BorderValues.Single });
                }
                if (tableModel.Borders.HasFlag(TableBorderOptions.Right))
                {
                    borders.AppendChild(new RightBorder() { Color = borderColor, Size = 4, Val = BorderValues.Single });
                }
                if (tableModel.Borders.HasFlag(TableBorderOptions.InnerHorizontal))
                {
                    borders.AppendChild(new InsideHorizontalBorder() { Color = borderColor, Size = 4, Val = BorderValues.Single });
                }
                if (tableModel.Borders.HasFlag(TableBorderOptions.InnerVertical))
                {
                    borders.AppendChild(new InsideVerticalBorder() { Color = borderColor, Size = 4, Val = BorderValues.Single });
                }
                tableProperties.AppendChild(borders);
            }
            // Properties are added before any row so that they stay the first child of the table,
            // as the table's element order requires.
            table.AppendChild(tableProperties);

            // Only the first row's cells are checked. An empty row list, or a first row with no
            // cells, yields one centred "No data available" cell that spans totalColumns grid
            // columns at full width; with totalColumns 4 the placeholder covers all four columns.
            if (!tableModel.Rows.Any() || !tableModel.Rows.First().Cells.Any())
            {
                table.AppendChild(new TableRow(
                                    new TableCell(
                                        new TableCellProperties(
                                            new GridSpan() { Val = totalColumns },
                                            new TableCellWidth { Type = TableWidthUnitValues.Pct, Width = "5000" }), // 100%
                                        new Paragraph(
                                             new ParagraphProperties(new Justification { Val = JustificationValues.Center }),
                                             new Run(new Text("No data available"))
                                        )
                                    )));
            }
            else
            {
                foreach (var row in tableModel.Rows)
                {
                    // Each row gets a properties element even when it stays empty. Marking
                    // IsHeader rows with TableHeader makes Word repeat them at the top of each
                    // page the table flows onto.
                    var tableRow = new TableRow();
                    var tableRowProperties = new TableRowProperties();
                    if (row.IsHeader)
                    {
                        tableRowProperties.AppendChild(new TableHeader());
                    }
                    tableRow.AppendChild(tableRowProperties);

                    //Apply individual row borders: Left, Right and vertical; Top and Bottom are applied to the cells
                    if (row.Borders != TableBorderOptions.None)
                    {
                        // Row-level left, right and inner vertical borders go into a
                        // TablePropertyExceptions element, which overrides the table borders for
                        // this row only. It is prepended so that it comes before the row
                        // properties already added, matching the element order a row requires.
                        var borders = new TableBorders();
                        if (row.Borders.HasFlag(TableBorderOptions.Left))
                        {
                            borders.AppendChild(new LeftBorder() { Color = row.BorderColour ?? borderColor, Size = 4, Val = BorderValues.Single });
                        }
                        if (row.Borders.HasFlag(TableBorderOptions.Right))
                        {
                            borders.AppendChild(new RightBorder() { Color = row.BorderColour ?? borderColor, Size = 4, Val = BorderValues.Single });
                        }
                        if (row.Borders.HasFlag(TableBorderOptions.InnerVertical))
                        {
                            borders.AppendChild(new InsideVerticalBorder() { Color = row.BorderColour ?? borderColor, Size = 4, Val = BorderValues.Single });
                        }
                        var tableRowPropertyException = new TablePropertyExceptions(borders);
                        tableRow.PrependChild(tableRowPropertyException);
                    }

                    foreach (var cell in row.Cells)
                    {
                        var tableCell = new TableCell();
                        // Every cell starts with an automatic width of 0, leaving the size to
                        // layout. A CellWidth style later replaces this with a Pct width in
                        // fiftieths of a percent, so a value of "2500" would be half the table.
                        var tableCellProperties = new TableCellProperties(new TableCellWidth { Type = TableWidthUnitValues.Auto, Width = "0" });

                        //Apply cell padding
                        if (cell.Styles?.Padding != null)
                        {
                            // The margin element is created only when padding exists, and only
                            // sides with a value are set. A padding with just Top filled therefore
                            // leaves the other three cell margins unset. Each number is written
                            // through ToString as the margin width.
                            tableCellProperties.TableCellMargin ??= new TableCellMargin();
                            var padding = cell.Styles.Padding;
                            if (padding.Top.HasValue)
                            {
                                tableCellProperties.TableCellMargin.TopMargin = new TopMargin() { Width = padding.Top.ToString() };
                            }
                            if (padding.Right.HasValue)
                            {
                                tableCellProperties.TableCellMargin.RightMargin = new RightMargin() { Width = padding.Right.ToString() };
                            }
                            if (padding.Bottom.HasValue)
                            {
                                tableCellProperties.TableCellMargin.BottomMargin = new BottomMargin() { Width = padding.Bottom.ToString() };
                            }
                            if (padding.Left.HasValue)
                            {
                                tableCellProperties.TableCellMargin.LeftMargin = new LeftMargin() { Width = padding.Left.ToString() };
                            }
                        }

                        //Apply cell vertical alignment
                        if (cell.Styles?.VerticalAlignment != null)
                        {
                            tableCellProperties.TableCellVerticalAlignment = new TableCellVerticalAlignment { Val = cell.Styles.VerticalAlignment.Value };
                        }

                        //Apply cell width
                        if (!string.IsNullOrWhiteSpace(cell.Styles?.CellWidth))
                        {
                            tableCellProperties.TableCellWidth = new TableCellWidth { Type = TableWidthUnitValues.Pct, Width = cell.Styles.CellWidth };
                        }

                        //Apply cell borders, inherit row borders if none are specifically set
                        if (cell.Borders != TableBorderOptions.None || row.Borders != TableBorderOptions.None)
                        {
                            // Top and bottom come from either the cell or its row, so a row with
                            // Bottom set underlines every cell in it. Left and right come from the
                            // cell alone, since the row's side borders are already a row
                            // exception. Colour falls back from cell to row to table. Example: row
                            // Borders = Bottom and cell Borders = Left gives a cell with a bottom
                            // and a left border.
                            var borders = new TableCellBorders();
                            if (cell.Borders.HasFlag(TableBorderOptions.Top) || row.Borders.HasFlag(TableBorderOptions.Top))
                            {
                                borders.AppendChild(new TopBorder() { Val = BorderValues.Single, Color = cell.BorderColour ?? row.BorderColour ?? borderColor, Size = 4 });
                            }
                            if (cell.Borders.HasFlag(TableBorderOptions.Bottom) || row.Borders.HasFlag(TableBorderOptions.Bottom))
                            {
                                borders.AppendChild(new BottomBorder() { Val = BorderValues.Single, Color = cell.BorderColour ?? row.BorderColour ?? borderColor, Size = 4 });
                            }
                            if (cell.Borders.HasFlag(TableBorderOptions.Left))
                            {
                                borders.AppendChild(new LeftBorder() { Val = BorderValues.Single, Color = cell.BorderColour ?? row.BorderColour ?? borderColor, Size = 4 });
                            }
                            if (cell.Borders.HasFlag(TableBorderOptions.Right))
                            {
                                borders.AppendChild(new RightBorder() { Val = BorderValues.Single, Color = cell.BorderColour ?? row.BorderColour ?? borderColor, Size = 4 });
                            }
                            tableCellProperties.TableCellBorders = borders;
                        }

                        //Disable cellwrapping
                        if (cell.Styles?.NoWrap == true)
                        {
                            // NoWrap must be exactly true, so a null Styles or a false flag leaves
                            // wrapping on; ??= only creates the element when none is set.
                            tableCellProperties.NoWrap ??= new NoWrap();
                        }

                        // Paragraphs are built against this document's main part, so any image
                        // spans in the cell add their image parts to this same package.
                        var paragraphItems = BuildCellContent(cell.Content, cell.Styles, document.MainDocumentPart);
                        foreach (var paragraph in paragraphItems)
                        {
                            tableCell.AppendChild(paragraph);
                        }
                        // Cell properties are prepended after the paragraphs so they end up as the
                        // cell's first child, ahead of its content, as the cell's element order
                        // requires.
                        tableCell.PrependChild(tableCellProperties);
                        tableRow.AppendChild(tableCell);

                        // GridSpan is set after the cell is already in the row; it still takes
                        // effect because tableCellProperties is the same object now inside the
                        // cell. A ColSpan of 1, 0 or less adds nothing, so the cell takes one grid
                        // column.
                        if (cell.ColSpan.HasValue && cell.ColSpan.Value > 1)
                        {
                            tableCellProperties.GridSpan = new GridSpan() { Val = cell.ColSpan.Value };
                        }
                    }

                    // The row is attached only after all its cells are built, and rows keep the
                    // order of tableModel.Rows.
                    table.AppendChild(tableRow);
                }
            }

            // The footer is skipped for null or whitespace text. Otherwise it is centred, grey and
            // given zero space before, so it sits directly under the table.
            if (!string.IsNullOrWhiteSpace(footerText))
            {
                document.MainDocumentPart.Document.Body.AppendChild(
                new Paragraph(
                    new ParagraphProperties(new SpacingBetweenLines() { Before = "0" }, new Justification { Val = JustificationValues.Center }),
                    new Run(
                        new RunProperties(new Color() { Val = "999999" }, new FontSize() { Val = footerSize }),
                        new Text(footerText)
                        )));
            }

            //Add empty paragraph after each table.
            //This ensures that a table never sits directly below another table, which would merge them together,
            //and also ensures a table is not the last item, meaning nothing can be added after it.
            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph());

            // Disposing flushes every part into the memory stream; the package must be complete
            // before it is read back as flat OPC.
            document.Dispose();

            // Reads the package back from the memory stream, which now holds every written part,
            // and returns the resulting XDocument rendered as a string.
            var xml = OpcToFlatOpc(mem);
            return xml.ToString();
        }

        private static IEnumerable<Paragraph> BuildCellContent(Syvetia.MSWord.API.Widgets.Text.Content content, API.Widgets.Presentation.Styles styles, MainDocumentPart mainPart)
        {
            // The cell-level paragraph and run properties are built once and cloned for each use.
            // An OpenXml element can have only one parent, so appending the same instance twice
            // would throw.
            var paragraphProperties = CreateParagraphPropertiesFrom(styles);
            var runProperties = CreateRunPropertiesFrom(styles);

            // Only the first span of the first paragraph decides whether the cell is empty. Null
            // content, null paragraph or span lists, or a first span with blank text and null data
            // all return the single placeholder paragraph. Every later paragraph and span is then
            // not read.
            var span = content?.Paragraphs?.FirstOrDefault()?.Spans?.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(span?.Text) && span?.Data == null)
            {
                return new List<Paragraph> { new Paragraph() }; //Cell must contain a paragraph, this acts as a placeholder for an empty cell.
            }

            var paragraphs = new List<Paragraph>();
            foreach (var paragraphItem in content.Paragraphs)
            {
                var paragraph = new Paragraph();
                // Every paragraph gets its own copy of the cell-level paragraph properties as its
                // first child.
                paragraph.AppendChild(paragraphProperties.Clone() as ParagraphProperties);

                foreach (var spanItem in paragraphItem.Spans)
                {
                    var run = new Run();

                    // Span styles replace the cell styles rather than merging with them: a span
                    // that sets only Italic loses the cell's bold, size and colour. A span without
                    // styles gets a copy of the cell run properties.
                    var spanRunProperties = spanItem.Styles != null
                        ? CreateRunPropertiesFrom(spanItem.Styles)
                        : runProperties.Clone() as RunProperties;
                    run.AppendChild(spanRunProperties);

                    // Data with at least one byte makes the span an image and its text is ignored.
                    // An empty array goes to the text branch.
                    if (spanItem.Data?.Any() == true) //Image
                    {
                        // The bytes are stored as a PNG part, and their pixel size and DPI are
                        // read. The Drawing is then fixed at 2.55 inches wide with proportional
                        // height; the relationship id of the part just added links the Drawing to
                        // it.
                        var imagePart = AddImageToMainDocumentPart(spanItem.Data, mainPart);
                        var (originalWidthInPixels, originalHeightInPixels, horizontalResolution, verticalResolution) = GetImageDimensions(spanItem.Data);
                        var imageElement = CreateImageElement(mainPart.GetIdOfPart(imagePart), originalWidthInPixels, originalHeightInPixels, horizontalResolution, verticalResolution, widthInInches: 2.55f);
                        run.AppendChild(imageElement);
                    }
                    else
                    {
                        // Text without the platform newline becomes one Text element. Preserve
                        // keeps leading and trailing spaces that XML whitespace handling would
                        // otherwise collapse.
                        if (spanItem.Text?.Contains(Environment.NewLine) != true)
                        {
                            run.AppendChild(new Text() { Space = SpaceProcessingModeValues.Preserve, Text = spanItem.Text });
                        }
                        else
                        {
                            //Ensure that breaks appear in the word document
                            var parts = spanItem.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                            // Each line becomes its own Text with a Break before every line but
                            // the first. So "a" + NewLine + "b" gives Text "a", Break, Text "b",
                            // and a trailing newline leaves a Break followed by an empty Text.
                            // Only the current platform's newline sequence is matched.
                            var first = true;
                            foreach (var part in parts)
                            {
                                if (!first)
                                {
                                    run.AppendChild(new Break());
                                }
                                first = false;
                                run.AppendChild(new Text { Space = SpaceProcessingModeValues.Preserve, Text = part });
                            }
                        }
                    }

                    paragraph.AppendChild(run);
                }

                paragraphs.Add(paragraph);
            }
            return paragraphs;
        }

        private static ImagePart AddImageToMainDocumentPart(byte[] data, MainDocumentPart mainPart)
        {
            // The part is created with the PNG content type. FeedData copies the stream into the
            // part, and the temporary stream is then disposed.
            var imagePart = mainPart.AddImagePart(ImagePartType.Png);
            using (var memStream = new System.IO.MemoryStream(data))
            {
                imagePart.FeedData(memStream);
            }
            return imagePart;
        }

        private static (int originalWidthInPixels, int originalHeightInPixels, float horizontalResolution, float verticalResolution) GetImageDimensions(byte[] data)
        {
            // System.Drawing decodes the bytes only to read the pixel width and height and the
            // horizontal and vertical DPI. The image is disposed before the stream it was read
            // from.
            using (var memStream = new System.IO.MemoryStream(data))
            {
                using var image = Image.FromStream(memStream);
                return (image.Width, image.Height, image.HorizontalResolution, image.VerticalResolution);
            }
        }

        private static Drawing CreateImageElement(string relationshipId, int originalWidthInPixels, int originalHeightInPixels, float horizontalResolution, float verticalResolution, float? widthInInches = null, float? maxWidthInInches = null)
        {
            //Pixels / (Pixels per inch) * (914400 EMU's per inch) = Length in EMU's
            long originalWidthInEMUs = (long)((originalWidthInPixels / horizontalResolution) * 914400F);
            long originalHeightInEMUs = (long)((originalHeightInPixels / verticalResolution) * 914400F);

            // Both sizes are converted to EMUs through the image's own DPI: 600 × 400 pixels at 96
            // DPI is 6.25 × 4.17 inches, or 5,715,000 × 3,810,000 EMU. These are used unchanged
            // when neither a width nor a maximum width is given.
            long targetImageWidth = originalWidthInEMUs;
            long targetImageHeight = originalHeightInEMUs;

            // An explicit width wins over a maximum: the width is fixed and the height follows the
            // original aspect ratio, computed in decimal. With 2.55 inches, the 600 × 400 example
            // comes out at about 2,331,720 EMU wide and 1,554,480 EMU high.
            if (widthInInches.HasValue) //Target width is specifically set
            {
                var imageRatio = (decimal)originalHeightInEMUs / originalWidthInEMUs;
                targetImageWidth = (long)(widthInInches * 914400F);
                targetImageHeight = (long)(targetImageWidth * imageRatio);
            }
            else if (maxWidthInInches.HasValue && originalWidthInEMUs > maxWidthInInches * 914400F) //Target width is not specifically set, use max width
            {
                // A maximum only ever shrinks an image. One already narrower than maxWidthInInches
                // keeps its own size, while a wider one is scaled to exactly that width with
                // proportional height.
                var imageRatio = (decimal)originalHeightInEMUs / originalWidthInEMUs;
                targetImageWidth = (long)(maxWidthInInches * 914400F);
                targetImageHeight = (long)(targetImageWidth * imageRatio);
            }

            // An Inline Drawing places the picture in the run's text flow with zero wrap
            // distances. The same size goes into both Extent and the picture's Transform2D so the
            // frame and picture agree, and NoChangeAspect locks the ratio. Embed carries the image
            // part's relationship id, and the graphicData Uri names the DrawingML picture
            // namespace so the content is read as a picture.
            var element =
                 new Drawing(
                     new Inline(
                         new Extent { Cx = targetImageWidth, Cy = targetImageHeight },
                         new EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
                         new DocProperties { Id = (UInt32Value)1U, Name = "Picture " + relationshipId },
                         new NonVisualGraphicFrameDrawingProperties(new GraphicFrameLocks { NoChangeAspect = true }),
                         new Graphic(
                             new GraphicData(
                                 new Picture(
                                     new NonVisualPictureProperties(
                                         new NonVisualDrawingProperties { Id = (UInt32Value)0U, Name = "New Bitmap Image " + relationshipId + ".jpg" },
                                         new NonVisualPictureDrawingProperties()),
                                     new BlipFill(
                                         new Blip(new BlipExtensionList(new BlipExtension { Uri = "{28A0092B-C50C-407E-A947-70E740481C1C}" }))
                                         { Embed = relationshipId, CompressionState = BlipCompressionValues.Print },
                                         new Stretch(new FillRectangle())),
                                     new ShapeProperties(
                                         new Transform2D(
                                             new Offset { X = 0L, Y = 0L },
                                             new Extents { Cx = targetImageWidth, Cy = targetImageHeight }),
                                         new PresetGeometry(new AdjustValueList()) { Preset = ShapeTypeValues.Rectangle }))
                             )
                             { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" })
                     )
                     { DistanceFromTop = (UInt32Value)0U, DistanceFromBottom = (UInt32Value)0U, DistanceFromLeft = (UInt32Value)0U, DistanceFromRight = (UInt32Value)0U });
            return element;
        }

        private static ParagraphProperties CreateParagraphPropertiesFrom(Syvetia.MSWord.API.Widgets.Presentation.Styles styles)
        {
            // Null styles yield empty properties, so callers can always append and clone the
            // result.
            if (styles is null)
            {
                return new ParagraphProperties();
            }

            var paragraphProperties = new ParagraphProperties();
            if (styles.SpacingBetweenLines is not null)
            {
                // Both spacing values are doubled and formatted with the current culture, so an
                // After of 6 is written as "12".
                paragraphProperties.SpacingBetweenLines = new SpacingBetweenLines
                {
                    After = Convert.ToString(styles.SpacingBetweenLines.After * 2, CultureInfo.CurrentCulture),
                    Before = Convert.ToString(styles.SpacingBetweenLines.Before * 2, CultureInfo.CurrentCulture)
                };
            }
            // Justification is added only when set, after any spacing element.
            if (styles.Justification.HasValue)
            {
                var justification = new Justification() { Val = styles.Justification.Value };
                paragraphProperties.Append(justification);
            }
            return paragraphProperties;
        }

        private static RunProperties CreateRunPropertiesFrom(Syvetia.MSWord.API.Widgets.Presentation.Styles styles)
        {
            if (styles is null)
            {
                return new RunProperties();
            }

            // Formatting flags are appended only when true, in the order bold, caps, italic and
            // then size. Uppercase maps to Caps, which shows the text in capitals without changing
            // the stored text, and a Size of 11 is written as "22".
            var runProperties = new RunProperties();
            if (styles.Font is not null)
            {
                if (styles.Font.Bold)
                {
                    runProperties.AppendChild(new Bold());
                }
                if (styles.Font.Uppercase)
                {
                    runProperties.AppendChild(new Caps());
                }
                if (styles.Font.Italic)
                {
                    runProperties.AppendChild(new Italic());
                }
                if (styles.Font.Size.HasValue)
                {
                    //Font sizes in modern documents are defined in half-points
                    var fontSize = Convert.ToString(styles.Font.Size * 2, CultureInfo.CurrentCulture);
                    runProperties.AppendChild(new FontSize() { Val = fontSize });
                }
            }

            // Colour is added even when Font is null and is written exactly as given.
            if (!string.IsNullOrWhiteSpace(styles.Color))
            {
                runProperties.AppendChild(new Color { Val = styles.Color });
            }
            return runProperties;
        }

        private static XElement GetContentsAsXml(System.IO.Packaging.PackagePart part)
        {
            // Each package part becomes one pkg:part element carrying its URI and content type in
            // the flat OPC package namespace.
            XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";

            XElement element;

            // Any content type ending in "xml", such as the main document or relationship parts,
            // is parsed and embedded as an XML tree under pkg:xmlData. Everything else, such as a
            // PNG image, takes the binary branch.
            if (part.ContentType.EndsWith("xml"))
            {
                using var stream = part.GetStream();
                using var streamReader = new StreamReader(stream);
                using var xmlReader = XmlReader.Create(streamReader);

                element = new XElement(pkg + "part",
                              new XAttribute(pkg + "name", part.Uri),
                              new XAttribute(pkg + "contentType", part.ContentType),
                              new XElement(pkg + "xmlData", XElement.Load(xmlReader)));
            }
            else
            {
                using var stream = part.GetStream();
                using var binaryReader = new BinaryReader(stream);
                // The whole part is read at once into a byte array, with its stream length cast to
                // int.
                var len = (int)binaryReader.BaseStream.Length;
                var bytes = binaryReader.ReadBytes(len);

                //Chunk the array in line with RFC-4648 Wrapping
                var base64 = System.Convert.ToBase64String(bytes);
                // Characters are grouped by index / 76 and each group is written followed by a
                // newline, giving 76-character lines. A 100-byte image encodes to 136 characters:
                // one line of 76 and one of 60, each ending in a newline.
                var base64WithNewLines = base64.Select((c, i) => new { Character = c, Chunk = i / 76 })
                                           .GroupBy(c => c.Chunk)
                                           .Aggregate(new StringBuilder(),
                                                      (s, i) =>
                                                        s.Append(i.Aggregate(new StringBuilder(),
                                                                             (seed, it) => seed.Append(it.Character),
                                                                             sb => sb.ToString()))
                                                         .Append(Environment.NewLine),
                                                      s => s.ToString());

                // Binary parts are marked with compression "store" and carry the wrapped base64
                // text in pkg:binaryData.
                element = new XElement(pkg + "part",
                             new XAttribute(pkg + "name", part.Uri),
                             new XAttribute(pkg + "contentType", part.ContentType),
                             new XAttribute(pkg + "compression", "store"),
                             new XElement(pkg + "binaryData", base64WithNewLines));
            }
            return element;
        }

        /// <summary>
        /// Creates flat OPC XML from an opened Open XML Word Document package stream
        /// </summary>
        private static XDocument OpcToFlatOpc(Stream stream)
        {
            // The package is opened over the stream GetTableXml wrote into and is disposed when
            // this method returns. Building the XDocument enumerates the parts query at once, so
            // every part is read while the package is still open.
            using var package = System.IO.Packaging.Package.Open(stream);
            XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
            var declaration = new XDeclaration("1.0", "UTF-8", "yes");
            // The mso-application processing instruction names Word.Document, marking the single
            // XML file as a Word document for programs that recognise it.
            var mso = new XProcessingInstruction("mso-application", "progid=\"Word.Document\"");

            // The root pkg:package declares the pkg prefix explicitly so elements are written with
            // pkg:, and parts appear in the order package.GetParts() returns them.
            var newDoc = new XDocument(
                                declaration,
                                mso,
                                new XElement(pkg + "package",
                                    new XAttribute(XNamespace.Xmlns + "pkg", pkg.ToString()),
                                    from part in package.GetParts()
                                    select GetContentsAsXml(part)));

            return newDoc;
        }
    }
}
