/*
 * Builds a sample credit note and a sample invoice in memory and writes each one to its own PDF.
 * The credit note goes through PdfReportNotaCredito: it takes the output path and a preview flag,
 * then receives the entity through its NotaCredito property, and writes the file in create. The
 * invoice is assembled by hand. A Letter-size Document is tied to a PdfWriter, opened, given a
 * header by PdfReportHeader, then closed. The exit code reflects only whether the credit note was
 * created.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using Reports;
using System;
using System.IO;

namespace Reports.Example
{
    //Escribe nota-credito.pdf y factura.pdf en la carpeta del primer argumento;
    //un segundo argumento es la marca de agua y hace de la nota una vista previa.
    public class Program
    {
        public static int Main(string[] args)
        {
            string carpeta = args.Length > 0 ? args[0] : ".";
            string waterMarkText = args.Length > 1 ? args[1] : "";
            // This succeeds whether or not the folder already exists, so repeated runs into the
            // same folder still work.
            Directory.CreateDirectory(carpeta);
            // The logo is read relative to the program's base directory, not the working
            // directory. A missing logo.png throws here, before any PDF is written.
            Imagen logo = new Imagen { Source = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "logo.png")) };

            NotaCreditoElectronicaEmisor emisor = new NotaCreditoElectronicaEmisor
            {
                Nombre = "Servicios Ejemplo S.A.",
                Telefono = new NotaCreditoElectronicaEmisorTelefono { CodigoPais = "506", NumTelefono = "22223333" },
                Identificacion = new NotaCreditoElectronicaIdentificacion { Numero = "3101123456" },
                CorreoElectronico = "facturas@ejemplo.cr",
                Ubicacion = new NotaCreditoElectronicaEmisorUbicacion { Provincia = "1", Canton = "01", OtrasSenas = "Avenida Central" }
            };
            NotaCreditoElectronica notaCredito = new NotaCreditoElectronica
            {
                NumeroConsecutivo = "00100001030000000042",
                FechaEmision = new DateTime(2026, 12, 10),
                Clave = "50610122600310112345600100001030000000042100000001",
                Emisor = emisor,
                Receptor = new NotaCreditoElectronicaReceptor
                {
                    Nombre = "Cliente Ejemplo Ltda.",
                    Identificacion = new NotaCreditoElectronicaIdentificacion { Numero = "3102654321" },
                    CorreoElectronico = "cliente@ejemplo.cr"
                },
                DetalleServicio = new[]
                {
                    new NotaCreditoElectronicaDetalleServicioLineaDetalle { NumeroLinea = "1", Cantidad = 2, UnidadMedida = "Unid", Detalle = "Licencia anual", PrecioUnitario = 1250.50m, MontoTotalLinea = 2501.00m },
                    new NotaCreditoElectronicaDetalleServicioLineaDetalle { NumeroLinea = "2", Cantidad = 1, UnidadMedida = "Sp", Detalle = "Soporte tecnico", PrecioUnitario = 3000m, MontoTotalLinea = 3000m }
                },
                ResumenFactura = new NotaCreditoElectronicaResumenFactura
                {
                    CodigoMoneda = "CRC", TipoCambio = 1, TotalMercanciasGravadas = 2501.00m, TotalGravado = 5501.00m, TotalExento = 0,
                    TotalVenta = 5501.00m, TotalVentaNeta = 5501.00m, TotalImpuesto = 715.13m, TotalComprobante = 6216.13m
                },
                Normativa = new NotaCreditoElectronicaNormativa { NumeroResolucion = "DGT-R-48-2016", FechaResolucion = "07-10-2016 08:00:00" }
            };

            PdfReportNotaCredito reporte = new PdfReportNotaCredito(Path.Combine(carpeta, "nota-credito.pdf"), waterMarkText != "");
            reporte.NotaCredito = notaCredito;
            // The same image fills both logo slots. The result is kept, and the invoice below is
            // still written even when this returns false.
            bool creado = reporte.create(logo, logo, waterMarkText);

            //Factura: una pagina con el header de PdfReportHeader.
            Document document = new Document(PageSize.Letter);
            using (FileStream fs = new FileStream(Path.Combine(carpeta, "factura.pdf"), FileMode.Create))
            {
                // The writer must be attached before Open. Close runs inside the using block so
                // the PDF is finished before the stream is disposed.
                PdfWriter writer = PdfWriter.GetInstance(document, fs);
                document.Open();
                PdfReportHeader header = new PdfReportHeader(new Font(Font.HELVETICA, 8f, Font.BOLD), new Font(Font.HELVETICA, 8f));
                // The invoice reuses the note's date, key and issuer object. PlazoCredito 30 makes
                // the header show a due date 30 days after FechaEmision.
                header.Factura = new FacturaElectronica { NumeroConsecutivo = "00100001010000000077", FechaEmision = notaCredito.FechaEmision, PlazoCredito = 30, Clave = notaCredito.Clave, Emisor = emisor };
                header.createHeader(logo.Source, writer, document);
                document.Close();
            }
            Console.WriteLine(creado ? $"Escritos nota-credito.pdf y factura.pdf en {carpeta}" : "Error al crear nota-credito.pdf");
            return creado ? 0 : 1;
        }
    }
}
