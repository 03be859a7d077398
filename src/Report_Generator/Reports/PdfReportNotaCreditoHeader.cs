/*
 * Draws the page header of a credit-note PDF straight onto the writer's direct content: a top row
 * with the note number, key and dates, and a second row with a logo image beside the emitter's
 * details. createHeader builds both inner tables through the private builders, places them in a
 * 12-column outer table and writes that table at a fixed position near the top of the page. The
 * cell helpers share one style: 7-point Helvetica, top alignment, 3-point bottom padding and
 * optional borders. getCellImage is internal and static, and it returns an empty cell when the
 * image cannot be loaded.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;

namespace Reports
{
    /// <summary>
    /// No page event is overridden in this class; the header appears only when createHeader is
    /// called explicitly.
    /// </summary>
    public class PdfReportNotaCreditoHeader : PdfPageEventHelper
    {
        /// <summary>
        /// Credit note read by both inner tables; FechaEmision and PlazoCredito are read without
        /// null checks, so it must be set before createHeader.
        /// </summary>
        public NotaCreditoElectronica NotaCreditoElectronica
        {
            get; set;
        }

        private Font standarBoldFont;
        private Font standarFont;


        public PdfReportNotaCreditoHeader(Font standarBoldFont, Font standarFont)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
        }

        /// <summary>
        /// Draws the header at once via WriteSelectedRows and also returns the table; it needs an
        /// open writer and a document whose page size is known.
        /// </summary>
        public PdfPTable createHeader(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            PdfPTable header = new PdfPTable(12);
            header.TotalWidth = 516f;
            header.LockedWidth = true;
            // Twelve equal columns, so the 3/9 split in the second row gives the logo one quarter
            // of the width.
            header.SetWidths(new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });

            // Row one: the number and dates table spanning all 12 columns.
            header.AddCell(getCellWrapper(tableCsdEmisor(), 12));
            // Row two: the logo in 3 columns and the emitter table in the remaining 9, both with
            // black top and bottom borders.
            header.AddCell(getCellImage(imagenBytes, 3, true, true));
            header.AddCell(getCellWrapper(tableDatosEmisor(), 9, true, true));

            // LockedWidth makes this width the one used for drawing; on a 595-point-wide page it
            // is 515, and starting at x = 40 leaves 40 points on each side.
            header.TotalWidth = document.PageSize.Width - 80;
            header.WidthPercentage = 70;
            // Rows 0 to -1 means all rows; y is the top edge of the table, 20 points below the top
            // of the page.
            header.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 20, writer.DirectContent);

            return header;
        }


        private PdfPTable tableCsdEmisor()
        {
            PdfPTable table = new PdfPTable(4);
            // Widths 5,7,3,2 give the consecutive number the widest slot and leave the date values
            // the narrowest column.
            table.SetWidths(new float[] { 5f, 7f, 3f, 2f });

            table.AddCell(getCellBoldTitle("NOTA DE CRÉDITO ELECTRÓNICA No. "));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.NumeroConsecutivo ?? "", 1, PdfPCell.ALIGN_RIGHT));
            table.AddCell(getCellBoldTitle("Fecha de emisión ", 1, PdfPCell.ALIGN_RIGHT));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.ToShortDateString() ?? "", 1, PdfPCell.ALIGN_RIGHT));
            table.AddCell(getCellBoldTitle("Clave Numérica "));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Clave, 1, PdfPCell.ALIGN_RIGHT));
            table.AddCell(getCellBoldTitle("Fecha de Vencimiento ", 1, PdfPCell.ALIGN_RIGHT));
            // Due date is the emission date plus PlazoCredito days, so a 30-day term prints the
            // date 30 days after emission, in the current culture's short format.
            table.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.AddDays(NotaCreditoElectronica.PlazoCredito).ToShortDateString() ?? "", 1, PdfPCell.ALIGN_RIGHT));
            return table;
        }

        private PdfPTable tableDatosEmisor()
        {
            PdfPTable table = new PdfPTable(4);
            table.SetWidths(new float[] { 4f, 4f, 4f, 4f });

            // Label and value pairs fill the four equal columns two pairs per row, so the eight
            // pairs make four rows; 0 and 2 are iText's left and right alignment values.
            table.AddCell(getCellBoldTitle("Nombre: ", 1, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Nombre ?? "", 1, 2, false));
            table.AddCell(getCellBoldTitle("Teléfono: ", 1, 0, false));
            // Country code and number are joined with no separator, so 506 and 22223333 print as
            // "50622223333".
            table.AddCell(getCellBoldContent((NotaCreditoElectronica?.Emisor?.Telefono?.CodigoPais) + NotaCreditoElectronica?.Emisor?.Telefono?.NumTelefono.ToString() ?? "", 1, 2, false));
            table.AddCell(getCellBoldTitle("Número de cédula jurídica: ", 1, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Identificacion?.Numero ?? "", 1, 2, false));
            table.AddCell(getCellBoldTitle("Correo electrónico: ", 1, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.CorreoElectronico ?? "", 1, 2, false));
            table.AddCell(getCellBoldTitle("Código de provincia: ", 1, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.Provincia.ToString() ?? "", 1, 2, false));
            table.AddCell(getCellBoldTitle("Código Cantón: ", 1, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.Canton.ToString() ?? "", 1, 2, false));
            table.AddCell(getCellBoldTitle("Otras Señas: ", 1, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.OtrasSenas ?? "", 1, 2, false));
            // A blank pair completes the last row so that Otras Señas sits in a full row of four
            // cells.
            table.AddCell(getCellBoldTitle(" ", 1, 0, false));
            table.AddCell(getCellBoldContent(" ", 1, 2, false));
            return table;
        }

        /// <summary>
        /// Builds a new 7-point bold Helvetica on each call and stores it in standarBoldFont;
        /// includeBorder draws only a top rule, otherwise no border.
        /// </summary>
        private PdfPCell getCellBoldTitle(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {
            standarBoldFont = new Font(Font.HELVETICA, 7, Font.BOLD, BaseColor.Black);
            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3;
            cell.Colspan = colspan;
            return cell;
        }

        /// <summary>
        /// Same layout as getCellBoldTitle but with a 7-point normal-weight font, also stored in
        /// standarBoldFont.
        /// </summary>
        private PdfPCell getCellBoldContent(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {
            standarBoldFont = new Font(Font.HELVETICA, 7, Font.NORMAL, BaseColor.Black);
            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3;
            cell.Colspan = colspan;
            return cell;
        }

        /// <summary>
        /// Both top and bottom borders are always enabled; an unrequested one is painted white.
        /// </summary>
        private PdfPCell getCellWrapper(PdfPTable table, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cell = new PdfPCell(table);
            cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = PdfPCell.TOP_BORDER | PdfPCell.BOTTOM_BORDER;
            cell.BorderColorTop = includeBorderTop ? BaseColor.Black : BaseColor.White;
            cell.BorderColorBottom = includeBorderBottom ? BaseColor.Black : BaseColor.White;
            cell.PaddingBottom = 3;
            cell.Colspan = colspan;
            return cell;
        }


        /// <summary>
        /// On success the image is fixed at 50 by 50 points and wrapped in an outer cell that
        /// carries the span and borders.
        /// </summary>
        internal static PdfPCell getCellImage(byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cell = new PdfPCell();

            try
            {
                Image img = Image.GetInstance(bytes);

                img.ScaleAbsolute(50f, 50f);

                // The inner cell's fit flag scales the image to the cell; the outer cell applies
                // the alignment, span and border settings.
                cell = new PdfPCell(new PdfPCell(img, true));

                cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                cell.Colspan = colspan;

                cell.Border = PdfPCell.TOP_BORDER | PdfPCell.BOTTOM_BORDER;
                cell.BorderColorTop = includeBorderTop ? BaseColor.Black : BaseColor.White;
                cell.BorderColorBottom = includeBorderBottom ? BaseColor.Black : BaseColor.White;
                cell.PaddingBottom = 3;
            }
            catch (Exception ex)
            {
                // Any load failure, such as null or unrecognized bytes, is only written to the
                // console; the header continues without the logo.
                Console.WriteLine($"ex: " + ex.ToString());
            }

            // After a failure this is the default empty cell from the start, with span 1 and no
            // custom borders.
            return cell;
        }

    }
}
