/*
 * Draws a one-row footer at a fixed position below the bottom margin. The row holds a logo over 3
 * of 12 columns and a gray, right-aligned page number over the other 9.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
    public class PdfReportFooter
    {
        private Font standarGrayFont;

        public PdfReportFooter(Font standarBoldFont, Font standarFont, Font standarGrayFont, Font titleFontGray)
        {
            this.standarGrayFont = standarGrayFont;
        }

        public PdfPTable createFooter(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            PdfPTable footer = new PdfPTable(12);
            // Page width minus 80, together with the x of 40 below, leaves 40 points on each side.
            // LockedWidth makes WriteSelectedRows use this width.
            footer.TotalWidth = document.PageSize.Width - 80;
            footer.LockedWidth = true;

            footer.AddCell(PdfReportNotaCreditoHeader.getCellImage(imagenBytes, 3));
            // writer.PageNumber is read at call time, so when this runs from OnEndPage it is the
            // number of the page being closed.
            footer.AddCell(getCellGrayContent($"Página {writer.PageNumber}", 9, PdfPCell.ALIGN_RIGHT));

            //Escribir en el margen inferior de la pagina.
            footer.WriteSelectedRows(0, -1, 40, document.BottomMargin - 20, writer.DirectContent);

            return footer;
        }

        private PdfPCell getCellGrayContent(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT)
        {
            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarGrayFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cell.Border = PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3;
            cell.Colspan = colspan;
            return cell;
        }
    }
}
