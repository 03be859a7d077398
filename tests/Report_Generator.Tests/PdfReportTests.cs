/*
 * xUnit tests that render reports to a temp file or a memory stream, read each page's raw content
 * stream back as text and search it for expected strings. Because the search runs on raw PDF
 * content, it finds only text written there as literal strings. A match such as "Servicio 1)"
 * includes the closing parenthesis of the PDF string, so it cannot match "Servicio 10".
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using Reports;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Report_Generator.Tests
{
    public class PdfReportTests
    {
        /// <summary>
        /// The logo is loaded once for all tests from the test output directory and fills both logo
        /// slots.
        /// </summary>
        private static readonly Imagen logo = new Imagen { Source = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "logo.png")) };

        /// <summary>
        /// Every line is 1234.5 and the total is fixed, so the assertions do not depend on the line
        /// count.
        /// </summary>
        private static NotaCreditoElectronica notaCredito(int lineas)
        {
            return new NotaCreditoElectronica
            {
                NumeroConsecutivo = "00100001030000000042",
                FechaEmision = new DateTime(2026, 12, 10),
                PlazoCredito = 30,
                Emisor = new NotaCreditoElectronicaEmisor { Nombre = "Emisor de Prueba" },
                Receptor = new NotaCreditoElectronicaReceptor { Nombre = "Receptor de Prueba" },
                DetalleServicio = Enumerable.Range(1, lineas).Select(i => new NotaCreditoElectronicaDetalleServicioLineaDetalle
                    { NumeroLinea = i.ToString(), Cantidad = 1, Detalle = $"Servicio {i}", PrecioUnitario = 1234.5m, MontoTotalLinea = 1234.5m }).ToArray(),
                ResumenFactura = new NotaCreditoElectronicaResumenFactura { TotalComprobante = 98765.4m },
                Normativa = new NotaCreditoElectronicaNormativa { NumeroResolucion = "DGT-R-48-2016" }
            };
        }

        //Texto de cada pagina del PDF, tal como esta en su contenido.
        private static string[] paginas(byte[] pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            // Latin1 maps each byte to exactly one char, so the content bytes become text without
            // being altered or rejected.
            return Enumerable.Range(1, reader.NumberOfPages).Select(n => Encoding.Latin1.GetString(reader.GetPageContent(n))).ToArray();
        }

        private static string[] createNotaCredito(NotaCreditoElectronica nota, bool isPreview, string waterMarkText = "")
        {
            string fileName = Path.GetTempFileName();
            PdfReportNotaCredito report = new PdfReportNotaCredito(fileName, isPreview) { NotaCredito = nota };
            Assert.True(report.create(logo, logo, waterMarkText));
            return paginas(File.ReadAllBytes(fileName));
        }

        [Fact]
        public void NotaCreditoHasHeaderAndFooterOnEveryPageAndItsLinesAndTotals()
        {
            // Sixty lines are meant to overflow one page. The loop then checks that the header and
            // footer content repeat on each page.
            string[] paginasNota = createNotaCredito(notaCredito(60), false);

            Assert.True(paginasNota.Length >= 2);
            for (int n = 0; n < paginasNota.Length; n++)
            {
                Assert.Contains("00100001030000000042", paginasNota[n]);
                Assert.Contains($"Página {n + 1}", paginasNota[n]);
                // The expected text is FechaEmision plus PlazoCredito of 30 days, in the current
                // culture's short date format.
                Assert.Contains(new DateTime(2027, 1, 9).ToShortDateString(), paginasNota[n]);
            }
            string todo = string.Concat(paginasNota);
            Assert.Contains("Receptor de Prueba", todo);
            Assert.Contains("Servicio 1)", todo);
            Assert.Contains("Servicio 60)", todo);
            Assert.Contains(1234.5m.ToString("N2"), todo);
            Assert.Contains($"Total Comprobante: {98765.4m.ToString("N2")}", todo);
            Assert.Contains("RESOLUCIÓN DGT-R-48-2016", todo);
        }

        [Fact]
        public void WaterMarkIsWrittenOnlyInPreview()
        {
            // With one line the note is expected to fit on one page, so Last is that page. The
            // second call shows that the preview flag, not the text, decides whether the watermark
            // appears.
            Assert.Contains("BORRADOR", createNotaCredito(notaCredito(1), true, "BORRADOR").Last());
            Assert.DoesNotContain("BORRADOR", string.Concat(createNotaCredito(notaCredito(1), false, "BORRADOR")));
        }

        [Fact]
        public void CreateReturnsFalseWithoutNotaCredito()
        {
            // NotaCredito is never set here, and create must report that by returning false rather
            // than throwing.
            PdfReportNotaCredito report = new PdfReportNotaCredito(Path.GetTempFileName());
            Assert.False(report.create(logo, logo));
        }

        [Theory]
        [InlineData(false, "FACTURA ELECTRÓNICA No.")]
        [InlineData(true, "NOTA DE DÉBITO ELECTRÓNICA No")]
        public void HeaderShowsTheTitleOfItsDocument(bool isNotaDeDebito, string titulo)
        {
            MemoryStream stream = new MemoryStream();
            Document document = new Document(PageSize.Letter);
            PdfWriter writer = PdfWriter.GetInstance(document, stream);
            document.Open();
            // The third argument chooses between the invoice title and the debit note title
            // checked in the InlineData rows.
            PdfReportHeader header = new PdfReportHeader(new Font(Font.HELVETICA, 8f, Font.BOLD), new Font(Font.HELVETICA, 8f), isNotaDeDebito);
            header.Factura = new FacturaElectronica { NumeroConsecutivo = "00100001010000000077", FechaEmision = new DateTime(2026, 12, 10), PlazoCredito = 30, Emisor = new NotaCreditoElectronicaEmisor { Nombre = "Emisor de Prueba" } };
            header.createHeader(logo.Source, writer, document);
            document.Close();

            // Single asserts that the header alone yields exactly one page.
            string pagina = paginas(stream.ToArray()).Single();
            Assert.Contains(titulo, pagina);
            Assert.Contains("00100001010000000077", pagina);
            Assert.Contains("Emisor de Prueba", pagina);
            Assert.Contains(new DateTime(2027, 1, 9).ToShortDateString(), pagina);
        }
    }
}
