using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;

namespace Reports
{
    public class PdfReportNotaCreditoHeader : PdfPageEventHelper
    {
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

        public PdfPTable createHeader(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            PdfPTable table2 = new PdfPTable(12);
            table2.TotalWidth = 516f;
            table2.LockedWidth = true;
            table2.SetWidths(new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });

            table2.AddCell(getCellWrapper(tableCsdEmisor(), 12));
            table2.AddCell(getCellImage(imagenBytes, 3, true, true));
            table2.AddCell(getCellWrapper(tableDatosEmisor(), 9, true, true));

            table2.TotalWidth = document.PageSize.Width - 80;
            table2.WidthPercentage = 70;
            table2.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 20, writer.DirectContent);

            return table2;
        }


        private PdfPTable tableCsdEmisor()
        {
            PdfPTable table1 = new PdfPTable(4);
            table1.SetWidths(new float[] { 5f, 7f, 3f, 2f });

            table1.AddCell(getCellBoldTitle("NOTA DE CRÉDITO ELECTRÓNICA No. "));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.NumeroConsecutivo ?? "", 1, PdfPCell.ALIGN_RIGHT));
            table1.AddCell(getCellBoldTitle("Fecha de emisión ", 1, PdfPCell.ALIGN_RIGHT));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.ToShortDateString() ?? "", 1, PdfPCell.ALIGN_RIGHT));
            table1.AddCell(getCellBoldTitle("Clave Numérica "));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Clave, 1, PdfPCell.ALIGN_RIGHT));
            table1.AddCell(getCellBoldTitle("Fecha de Vencimiento ", 1, PdfPCell.ALIGN_RIGHT));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.AddDays(NotaCreditoElectronica.PlazoCredito).ToShortDateString() ?? "", 1, PdfPCell.ALIGN_RIGHT));
            return table1;
        }

        private PdfPTable tableDatosEmisor()
        {
            PdfPTable table1 = new PdfPTable(4);
            table1.SetWidths(new float[] { 4f, 4f, 4f, 4f });

            table1.AddCell(getCellBoldTitle("Nombre: ", 1, 0, false));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Nombre ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle("Teléfono: ", 1, 0, false));
            table1.AddCell(getCellBoldContent((NotaCreditoElectronica?.Emisor?.Telefono?.CodigoPais) + NotaCreditoElectronica?.Emisor?.Telefono?.NumTelefono.ToString() ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle("Número de cédula jurídica: ", 1, 0, false));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Identificacion?.Numero ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle("Correo electrónico: ", 1, 0, false));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.CorreoElectronico ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle("Código de provincia: ", 1, 0, false));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.Provincia.ToString() ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle("Código Cantón: ", 1, 0, false));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.Canton.ToString() ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle("Otras Señas: ", 1, 0, false));
            table1.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.OtrasSenas ?? "", 1, 2, false));
            table1.AddCell(getCellBoldTitle(" ", 1, 0, false));
            table1.AddCell(getCellBoldContent(" ", 1, 2, false));
            return table1;
        }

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


        internal static PdfPCell getCellImage(byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cell = new PdfPCell();

            try
            {
                Image img = Image.GetInstance(bytes);

                img.ScaleAbsolute(50f, 50f);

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
                Console.WriteLine($"ex: " + ex.ToString());
            }

            return cell;
        }

    }
}
