/*
 * Builds the fixed top block of an electronic invoice or debit note PDF and draws it straight onto
 * the page through the writer's direct content. createHeader lays out a 12-column table in two
 * rows. The first row spans the full width with a table of the document number, key and dates. The
 * second row puts a logo in three columns beside a nine-column table of issuer details. The small
 * cell helpers give every cell the same alignment, padding and border style, and Factura must be
 * assigned before createHeader runs because both inner tables read it.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;

namespace Reports
{
    public class PdfReportHeader
    {
        #region Variables
            private Font standarBoldFont;
            private Font standarFont;
            /// <summary>
            /// Picks the title text in the first header row: debit note when true, invoice
            /// otherwise.
            /// </summary>
            private bool isNotaDeDebito;
        #endregion
        public PdfReportHeader(Font standarBoldFont, Font standarFont, bool isNotaDeDebito = false)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
            this.isNotaDeDebito = isNotaDeDebito;
        }
        
        /// <summary>
        /// Returns the table after it has already been written at the top of the current page;
        /// writer must belong to document, and imagenBytes feeds the logo cell.
        /// </summary>
        public PdfPTable createHeader(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            //Header
            PdfPTable Header = new PdfPTable(12);
            // The final width is set again before writing below, so this value only applies while
            // cells are being added.
            Header.TotalWidth = 516f;
            Header.LockedWidth = true;
            // Twelve equal weights make each column one twelfth of the width, so the logo (span 3)
            // takes a quarter and the issuer table (span 9) takes the rest.
            Header.SetWidths(new float[] { 1f, 1f, 1f , 1f , 1f , 1f,1f, 1f, 1f, 1f ,1f, 1f});
            //CSD + Imagen + Datos Emisor
            Header.AddCell(getCellWrapper(tableCsdEmisor(), 12, false, false));
            Header.AddCell(getCellImage(imagenBytes, 3, true, true));
            Header.AddCell(getCellWrapper(tableDatosEmisor(), 9, true, true));
            //Escribir en la parte superior de la pagina.
            Header.TotalWidth = document.PageSize.Width - 80;
            Header.WidthPercentage = 70;
            // Rows 0 to -1 means all rows. The top edge sits 20 points below the page top, for
            // example at y 772 on a 792-point-high Letter page, and drawing on DirectContent keeps
            // it outside the document flow.
            Header.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 20, writer.DirectContent);
            return Header;
        }
        /// <summary>
        /// Two rows of four cells each: label, value, label, value. The widths 5:7:3:2 give the
        /// number and key the widest column, and value cells pass 2 as alignment, which is
        /// PdfPCell.ALIGN_RIGHT.
        /// </summary>
        private PdfPTable tableCsdEmisor()
        {
            PdfPTable table = new PdfPTable(4);
            string tituloFactura = isNotaDeDebito ? "NOTA DE DÉBITO ELECTRÓNICA No" : "FACTURA ELECTRÓNICA No. ";
            table.SetWidths(new float[] { 5f, 7f, 3f, 2f });
            table.AddCell(getCellBoldTitle(tituloFactura));
            table.AddCell(getCellBoldContent($"{Factura?.NumeroConsecutivo}", 1, 2));
            table.AddCell(getCellBoldTitle("Fecha de emisión ", 1, 2));
            table.AddCell(getCellBoldContent($"{Factura.FechaEmision.ToShortDateString()}", 1, 2));

            table.AddCell(getCellBoldTitle("Clave Numérica "));
            table.AddCell(getCellBoldContent($"{Factura?.Clave}", 1, 2));
            table.AddCell(getCellBoldTitle("Fecha de Vencimiento ", 1, 2));
            // The due date is the emission date plus PlazoCredito days: a PlazoCredito of 30
            // prints a date thirty days after emission, and 0 repeats the emission date.
            table.AddCell(getCellBoldContent($"{Factura.FechaEmision.AddDays(Factura.PlazoCredito).ToShortDateString()}", 1, 2));

            return table;
        }
        /// <summary>
        /// Four equal columns filled as borderless label/value pairs; any null link in the Emisor
        /// chain prints as empty text through the ?. operators.
        /// </summary>
        private PdfPTable tableDatosEmisor()
        {
            //TABLE 1
            PdfPTable table = new PdfPTable(4);
      
            table.SetWidths(new float[] { 4f, 4f, 4f, 4f });
            table.AddCell(getCellBoldTitle("Nombre: ", 1, 0, false));
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.Nombre}", 1, 2, false));
            table.AddCell(getCellBoldTitle("Teléfono: ", 1, 0, false));
            // Country code and number are joined with no separator, so 506 and 1234 print as
            // 5061234.
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.Telefono?.CodigoPais}{Factura?.Emisor?.Telefono?.NumTelefono}", 1, 2, false));

            table.AddCell(getCellBoldTitle("Número de cédula jurídica: ", 1, 0, false));
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.Identificacion?.Numero}", 1, 2, false));
            table.AddCell(getCellBoldTitle("Correo electrónico: ", 1, 0, false));
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.CorreoElectronico}", 1, 2, false));

            table.AddCell(getCellBoldTitle("Código de provincia: ", 1, 0, false));
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.Ubicacion?.Provincia}", 1, 2, false));
            table.AddCell(getCellBoldTitle("Código Cantón: ", 1, 0, false));
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.Ubicacion?.Canton }", 1, 2, false));
            table.AddCell(getCellBoldTitle("Otras Señas: ", 1, 0, false));
            table.AddCell(getCellBoldContent($"{Factura?.Emisor?.Ubicacion?.OtrasSenas }", 1, 2, false));

            // The blank pair brings the last row to four cells after the Otras Señas pair, since
            // PdfPTable does not render a partly filled final row.
            table.AddCell(getCellBoldTitle(" ", 1, 0, false));
            table.AddCell(getCellBoldContent($" ", 1, 2, false));

            return table;
        }
        private PdfPCell getCellBoldTitle(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {
            // Each call replaces standarBoldFont with a fresh 7 pt bold black Helvetica, so these
            // cells do not use the font passed to the constructor.
            standarBoldFont = new Font(Font.HELVETICA, 7f, Font.BOLD, BaseColor.Black);
            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3f;
            cell.Colspan = colspan;
            return cell;
        }
        private PdfPCell getCellBoldContent(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {
            // Stores a normal-weight 7 pt font in the same standarBoldFont field, so the field
            // holds whichever helper ran last.
            standarBoldFont = new Font(Font.HELVETICA, 7f, Font.NORMAL, BaseColor.Black);
            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3f;
            cell.Colspan = colspan;
            return cell;
        }
        private PdfPCell getCellWrapper(PdfPTable table, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cell = new PdfPCell(table);
            cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            // Both borders are always switched on; an unwanted side is drawn white so it blends
            // into the page.
            cell.Border = PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
            cell.BorderColorTop =  includeBorderTop ? BaseColor.Black : BaseColor.White;
            cell.BorderColorBottom = includeBorderBottom ? BaseColor.Black : BaseColor.White;
            cell.PaddingBottom = 3f;
            cell.Colspan = colspan;
            return cell;
        }
        private PdfPCell getCellImage(byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cell = new PdfPCell();
            try
            {
                // Image.GetInstance reads the format from the bytes; null or unreadable bytes
                // throw and land in the catch.
                Image imagen = Image.GetInstance(bytes);
                imagen.ScaleAbsolute(50f, 50f);
                // Passing true fits the 50x50 image to the inner cell, and wrapping that cell in a
                // second one lets the outer cell carry the span and border settings.
                PdfPCell imageCell = new PdfPCell(imagen, true);
                cell = new PdfPCell(imageCell);
                cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                cell.Colspan = colspan;
                cell.Border = PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                cell.BorderColorTop = includeBorderTop ? BaseColor.Black : BaseColor.White;
                cell.BorderColorBottom = includeBorderBottom ? BaseColor.Black : BaseColor.White;
                cell.PaddingBottom = 3f;
            }
            catch (Exception ex)
            {
                // On failure the blank cell created first is returned, with colspan 1 and default
                // borders, so no logo appears.
                Console.WriteLine("ex: " + ex.ToString());
            }

            return cell;
        }
        /// <summary>
        /// Supplies all invoice data for both inner tables; FechaEmision and PlazoCredito are read
        /// without null checks, so it must be set before createHeader.
        /// </summary>
        public FacturaElectronica Factura { get; set; }
    }
}
