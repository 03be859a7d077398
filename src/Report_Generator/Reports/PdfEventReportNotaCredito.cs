/*
 * Page event that iText calls as each page of the credit note is finished, drawing the shared
 * header and footer onto that page.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
    public class PdfEventReportNotaCredito : PdfPageEventHelper
    {
        private PdfReportNotaCreditoHeader pdfReportHeader;
        private PdfReportFooter pdfReportFooter;
        private byte[] logoEmpresa;
        private byte[] logoGalteto;

        public PdfEventReportNotaCredito(PdfReportNotaCreditoHeader pdfReportHeader, PdfReportFooter pdfReportFooter, byte[] logoEmpresa, byte[] logoGalteto)
        {
            this.pdfReportHeader = pdfReportHeader;
            this.pdfReportFooter = pdfReportFooter;
            this.logoEmpresa = logoEmpresa;
            this.logoGalteto = logoGalteto;
        }

        //Header y footer en cada pagina.
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            // The header comes first, with the company logo, and then the footer with the second
            // logo.
            pdfReportHeader.createHeader(logoEmpresa, writer, document);
            pdfReportFooter.createFooter(logoGalteto, writer, document);
        }
    }
}
