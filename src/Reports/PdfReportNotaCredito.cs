/*
 * Writes a credit note PDF to a file. The constructor creates the target file and binds a
 * PdfWriter to a new Document, and create then fills and closes it. create builds the header,
 * footer and body helpers from NotaCredito, hands header and footer to a page event, adds the body
 * tables in order and can stamp a watermark. It returns false instead of throwing when a step
 * fails, and one instance writes one file because create closes both the document and the stream.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;
using System.IO;

namespace Reports
{
    public class PdfReportNotaCredito
    {
        #region Variables
        private Document doc;
        private PdfWriter writer;
        private FileStream fs;
        #endregion

        #region Fuentes y Colores.
        private Font standarBoldFont;
        private Font standarRedBoldFont;
        private Font standarWhiteBoldFont;
        private Font standarFont;
        private Font smallFont;
        private Font standarGrayFont;
        private Font titleFontGray;
        #endregion

        public NotaCreditoElectronica NotaCredito { get; set; }
        public NotaCreditoElectronicaEmisor EmpresaEmisor { get; set; }
        private bool isPreview = false;

        public PdfReportNotaCredito(string fileName, bool isPreview = false)
        {
            this.isPreview = isPreview;
            // FileMode.Create truncates an existing file of the same name, and FileShare.None
            // stops other handles from opening it until the stream is closed.
            fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            doc = new Document();
            writer = PdfWriter.GetInstance(doc, fs);

        }
        /// <summary>
        /// setFonts must run first because the header, footer and element helpers receive these
        /// fonts. setSize must run before doc.Open so page size and margins apply from the first
        /// page.
        /// </summary>
        public bool create(Imagen logoEmpresa, Imagen logoGalteto ,string waterMarkText="")
        {
            bool result = true;
            try
            {
                setFonts();
                setSize();
                PdfReportNotaCreditoHeader pdfEventHeader = new PdfReportNotaCreditoHeader(standarBoldFont, standarFont);           
                pdfEventHeader.NotaCreditoElectronica = NotaCredito;
                PdfReportFooter pdfEventFooter = new PdfReportFooter(standarBoldFont, standarFont, standarGrayFont, titleFontGray);
                PdfReportNotaCreditoElements pdfEventElements = new PdfReportNotaCreditoElements(standarFont, standarBoldFont, standarWhiteBoldFont);
                pdfEventElements.NotaCredito = NotaCredito;
                //Header
                writer.PageEvent = new PdfEventReportNotaCredito(pdfEventHeader, pdfEventFooter,logoEmpresa.Source , logoGalteto.Source);

                // Content can only be added after Open; the body then flows inside the margins
                // from setSize.
                doc.Open();
                PdfPTable tableHeaderEmpty = new PdfPTable(3);
                tableHeaderEmpty.AddCell(new PdfPCell(new Phrase("", new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black))));
                doc.Add(tableHeaderEmpty);

                // Tables are added in the order createElements returns them, and iText breaks them
                // across pages as needed.
                var tables = pdfEventElements.createElements();
                foreach (var table in tables)
                {
                    doc.Add(table);
                }
                //Marca de agua
                if (isPreview)
                {
                    // Runs before doc.Close, so the text lands on the page that is current at that
                    // moment, which is the last page.
                    setWaterMark(waterMarkText);
                }
                doc.Close();
                //iTextSharp.LGPLv2.Core no cierra el stream al cerrar el documento.
                fs.Close();
            }
            catch (Exception ex)
            {
                result = false;
                // Any failure ends here and makes create return false, including a null logo while
                // the page event is being built.
                Console.WriteLine("Error: " + ex);
            }
            return result;
        }
        private void setWaterMark(string waterMarkText)
        {
            //Marca de agua.
            float fontSize = 80f;
            float xPosition = 300f;
            float yPosition = 400f;
            float angle = 45f;
            try
            {
                // DirectContentUnder places the text beneath the page content, so the tables stay
                // readable over it.
                PdfContentByte cb = writer.DirectContentUnder;
                BaseFont baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
                cb.BeginText();
                cb.SetColorFill(BaseColor.LightGray);
                cb.SetFontAndSize(baseFont, fontSize);
                // The point 300,400 is near the middle of a Letter page (612 by 792), and the text
                // is centered on it and turned 45 degrees.
                cb.ShowTextAligned(Element.ALIGN_CENTER, waterMarkText, xPosition, yPosition, angle);
                cb.EndText();
            }
            catch (Exception de)
            {
                Console.Error.WriteLine(de.Message);
            }
        }
        private void setSize()
        {
            //Document Letter Size + margins
            doc.SetPageSize(PageSize.Letter);
            // Left, right, top and bottom margins in points; body tables never enter the top 130
            // or bottom 100 points of a page.
            doc.SetMargins(40f, 40f, 130f, 100f);
        }
        private void setFonts()
        {
            // All seven fonts are Helvetica at 8 points, except the 7-point small font and the
            // 12-point gray title font.
            standarBoldFont = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black);
            standarRedBoldFont = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Red);
            standarWhiteBoldFont = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black);
            standarFont = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Black);
            smallFont = new Font(Font.HELVETICA, 7f, Font.BOLD, BaseColor.Black);
            standarGrayFont = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Gray);
            titleFontGray = new Font(Font.HELVETICA, 12f, Font.BOLD, BaseColor.Gray);
        }
    }
}
