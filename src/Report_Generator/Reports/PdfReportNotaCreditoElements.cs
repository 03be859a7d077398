/*
 * Builds the body tables of a credit-note PDF from the NotaCredito property: a receptor block, a
 * six-column line-item table, a two-cell totals summary and a closing block with the resolution
 * text and bank information. The constructor supplies the fonts, and createElements creates new
 * tables from the current NotaCredito on each call. It returns them in the order they are meant to
 * be added to the document. CrearTablaSellos is the helper that produces the closing block, and it
 * uses its own 8-point fonts instead of the injected ones.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Reports
{
    public class PdfReportNotaCreditoElements
    {
        /// <summary>
        /// Credit note whose data fills the tables; it is read at each createElements call and must
        /// be set before that call, because the receptor e-mail line dereferences it without a null
        /// check.
        /// </summary>
        public NotaCreditoElectronica NotaCredito
        {
            get; set;
        }

        /// <summary>
        /// Regular font for body text such as the receptor block, line-item values and summary
        /// totals.
        /// </summary>
        private Font standarFont;
        private Font standarBoldFont;
        /// <summary>
        /// Bold font used for every title and column header drawn on a light-gray background.
        /// </summary>
        private Font standarWhiteBoldFont;

        /// <summary>
        /// Only stores the three fonts; no tables are built until createElements runs.
        /// </summary>
        public PdfReportNotaCreditoElements(Font standarFont, Font standarBoldFont, Font standarWhiteBoldFont)
        {
            this.standarFont = standarFont;
            this.standarBoldFont = standarBoldFont;
            this.standarWhiteBoldFont = standarWhiteBoldFont;
        }

        /// <summary>
        /// Each call builds new table objects, so the returned list is not shared with earlier
        /// calls; the caller adds the tables to the document in list order.
        /// </summary>
        public List<PdfPTable> createElements()
        {
            List<PdfPTable> elements = new List<PdfPTable>();
            PdfPTable tablaOtros = new PdfPTable(2);
            tablaOtros.WidthPercentage = 100;
            tablaOtros.SpacingAfter = 10;

            PdfPCell otroTituloCell = new PdfPCell(new Phrase("Otros", standarWhiteBoldFont));
            otroTituloCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            otroTituloCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            otroTituloCell.Colspan = 2;
            otroTituloCell.Border = PdfPCell.BOX;
            otroTituloCell.PaddingBottom = 3;
            otroTituloCell.BackgroundColor = BaseColor.LightGray;

            PdfPCell otroContenidoCell = new PdfPCell(new Phrase("", standarFont));
            otroContenidoCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            otroContenidoCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            otroContenidoCell.Colspan = 2;
            otroContenidoCell.PaddingBottom = 3;

            tablaOtros.AddCell(otroTituloCell);
            tablaOtros.AddCell(otroContenidoCell);

            //Receptor
            PdfPTable tablaReceptor = new PdfPTable(2);
            tablaReceptor.WidthPercentage = 100;
            tablaReceptor.SpacingAfter = 10;

            // Colspan 2 makes the title fill the whole first row of the two-column table, and the
            // content cell below does the same for the second row.
            PdfPCell receptorTituloCell = new PdfPCell(new Phrase("Receptor", standarWhiteBoldFont));
            receptorTituloCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            receptorTituloCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            receptorTituloCell.Colspan = 2;
            receptorTituloCell.Border = PdfPCell.BOX;
            receptorTituloCell.PaddingBottom = 3;
            receptorTituloCell.BackgroundColor = BaseColor.LightGray;

            // The "\n" separators become line breaks inside the single content cell; a missing
            // name or identification prints as an empty value after its label.
            String receptorContenido = $"Nombre: {NotaCredito?.Receptor?.Nombre ?? ""}" +
                                      $"\nNumero de cédula jurídica: {NotaCredito?.Receptor?.Identificacion?.Numero ?? ""}" +
                                      $"\nCorreo Electrónico: {NotaCredito.Receptor?.CorreoElectronico}";
            PdfPCell receptorContenidoCell = new PdfPCell(new Phrase(receptorContenido, standarFont));
            receptorContenidoCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            receptorContenidoCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            receptorContenidoCell.Colspan = 2;
            receptorContenidoCell.PaddingBottom = 3;

            tablaReceptor.AddCell(receptorTituloCell);
            tablaReceptor.AddCell(receptorContenidoCell);

            //Detalle Servicio
            PdfPTable tablaDetalleServicio = new PdfPTable(6);
            tablaDetalleServicio.WidthPercentage = 100;
            tablaDetalleServicio.HorizontalAlignment = Element.ALIGN_CENTER;
            // Relative widths summing to 19, so Descripción gets 6/19 (about 32%) of the row and
            // No. Línea and Cantidad each get 2/19 (about 10.5%).
            tablaDetalleServicio.SetWidths(new float[] { 2f, 2f, 3f, 6f, 3f, 3f });
            tablaDetalleServicio.WidthPercentage = 100;
            tablaDetalleServicio.SpacingAfter = 5;

            // These six header cells fill exactly one row of the six-column table, and their order
            // sets the meaning of each column for the data rows below.
            tablaDetalleServicio.AddCell(new PdfPCell(new Phrase("No. Línea", standarWhiteBoldFont)) { BackgroundColor = BaseColor.LightGray, HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tablaDetalleServicio.AddCell(new PdfPCell(new Phrase("Cantidad", standarWhiteBoldFont)) { BackgroundColor = BaseColor.LightGray, HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tablaDetalleServicio.AddCell(new PdfPCell(new Phrase("UM", standarWhiteBoldFont)) { BackgroundColor = BaseColor.LightGray, HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tablaDetalleServicio.AddCell(new PdfPCell(new Phrase("Descripción", standarWhiteBoldFont)) { BackgroundColor = BaseColor.LightGray, HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tablaDetalleServicio.AddCell(new PdfPCell(new Phrase("Precio Unitario", standarWhiteBoldFont)) { BackgroundColor = BaseColor.LightGray, HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tablaDetalleServicio.AddCell(new PdfPCell(new Phrase("Importe", standarWhiteBoldFont)) { BackgroundColor = BaseColor.LightGray, HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });

            // When the detail array is null or empty, the table keeps only its header row.
            if (NotaCredito?.DetalleServicio != null && NotaCredito?.DetalleServicio.Length > 0)
            {

                // Each line adds exactly six cells in header order, so one line fills one row;
                // adding or dropping a cell here would shift every later value into the wrong
                // column.
                foreach (NotaCreditoElectronicaDetalleServicioLineaDetalle linea in NotaCredito.DetalleServicio)
                {
                    tablaDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.NumeroLinea.ToString(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tablaDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.Cantidad.ToString(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tablaDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.UnidadMedida, standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tablaDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.Detalle, standarFont)));
                    // "N2" uses the current culture's separators with two decimals; 1234.5 becomes
                    // "1,234.50" under en-US.
                    tablaDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.PrecioUnitario.ToString("N2"), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                    tablaDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.MontoTotalLinea.ToString("N2"), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                }
            }

            //ResumenFactura
            PdfPTable tablaResumenFactura = new PdfPTable(2);
            // Two equal halves: the left cell holds currency and taxable/exempt totals, the right
            // cell holds sale, discount, tax and grand totals.
            tablaResumenFactura.SetWidths(new float[] { 1, 1 });
            tablaResumenFactura.WidthPercentage = 100;
            tablaResumenFactura.SpacingAfter = 10;

           

            // If ResumenFactura is null, each ?. chain, including the ToString("N2") call, yields
            // null, and the interpolation prints the label with nothing after it.
            String textoResumenFacturaP1 = "";
            textoResumenFacturaP1 += $"Código Moneda: {NotaCredito?.ResumenFactura?.CodigoMoneda}";
            textoResumenFacturaP1 += $"\nTipo Cambio:{NotaCredito?.ResumenFactura?.TipoCambio}";
            textoResumenFacturaP1 += $"\nTotal Mercancias Gravadas: {NotaCredito?.ResumenFactura?.TotalMercanciasGravadas.ToString("N2")}";
            textoResumenFacturaP1 += $"\nTotal Mercancias Exentas: {NotaCredito?.ResumenFactura?.TotalMercanciasExentas.ToString("N2")}";
            textoResumenFacturaP1 += $"\nTotal Gravado: {NotaCredito?.ResumenFactura?.TotalGravado.ToString("N2")}";
            textoResumenFacturaP1 += $"\nTotal Exento:{NotaCredito?.ResumenFactura?.TotalExento.ToString("N2")}";

            String textoResumenFacturaP2 = "";
            textoResumenFacturaP2 += $"Total Venta: {NotaCredito?.ResumenFactura?.TotalVenta.ToString("N2")}";
            textoResumenFacturaP2 += $"\nTotal Descuentos:{NotaCredito?.ResumenFactura?.TotalDescuentos.ToString("N2")}";
            textoResumenFacturaP2 += $"\nTotal Venta Neta: {NotaCredito?.ResumenFactura?.TotalVentaNeta.ToString("N2")}";
            textoResumenFacturaP2 += $"\nTotal Impuesto: {NotaCredito?.ResumenFactura?.TotalImpuesto.ToString("N2")}";
            textoResumenFacturaP2 += $"\nTotal Comprobante: {NotaCredito?.ResumenFactura?.TotalComprobante.ToString("N2")}";

            // Both summary cells use Colspan 1, so together they fill the single row of the
            // two-column table side by side.
            PdfPCell parteUnoResumenCell = new PdfPCell(new Phrase(textoResumenFacturaP1, standarFont));
            parteUnoResumenCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            parteUnoResumenCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            parteUnoResumenCell.Colspan = 1;
            parteUnoResumenCell.Border = PdfPCell.BOX;
            parteUnoResumenCell.PaddingBottom = 3;

            PdfPCell parteDosResumenCell = new PdfPCell(new Phrase(textoResumenFacturaP2, standarFont));
            parteDosResumenCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            parteDosResumenCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            parteDosResumenCell.Colspan = 1;
            parteDosResumenCell.Border = PdfPCell.BOX;
            parteDosResumenCell.PaddingBottom = 3;

            tablaResumenFactura.AddCell(parteUnoResumenCell);
            tablaResumenFactura.AddCell(parteDosResumenCell);
            //Fin ResumenFactura

            elements.Add(tablaReceptor);
            // The list order (receptor, details, summary, closing block) is the vertical order
            // once the caller adds them to the page.
            elements.Add(tablaDetalleServicio);
            elements.Add(tablaResumenFactura);
            elements.Add(CrearTablaSellos());

            return elements;
        }


        /// <summary>
        /// Uses the same 2,2,3,6,3,3 widths as the line-item table so its column boundaries line up
        /// with the table above; its fonts are 8-point Helvetica created here.
        /// </summary>
        PdfPTable CrearTablaSellos()
        {
            Font datosImp = new Font(Font.HELVETICA, 8, Font.NORMAL, BaseColor.Black);

            PdfPTable tablaSellos = new PdfPTable(6);
            tablaSellos.SetWidths(new float[] { 2f, 2f, 3f, 6f, 3f, 3f });
            tablaSellos.WidthPercentage = 100;
            tablaSellos.SpacingAfter = 5;

            // Colspan 6 makes each section title and the resolution text fill a full row.
            PdfPCell celdaResolucion = new PdfPCell(new Phrase("Resolución", new Font(Font.HELVETICA, 8, Font.BOLD, BaseColor.Black)));
            celdaResolucion.BackgroundColor = BaseColor.LightGray;
            celdaResolucion.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            celdaResolucion.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            celdaResolucion.Colspan = 6;
            celdaResolucion.PaddingBottom = 3;
            celdaResolucion.Border = PdfPCell.BOX;

            // Missing Normativa data leaves the number and date gaps empty inside the sentence.
            var texto = $"AUTORIZADA MEDIANTE RESOLUCIÓN {NotaCredito?.Normativa?.NumeroResolucion} DE FECHA {NotaCredito?.Normativa?.FechaResolucion} DE LA DIRECCION GENERAL DE TRIBUTACION.\n";
            PdfPCell contenidoResolucionCell = new PdfPCell(new Phrase(texto, datosImp));
            contenidoResolucionCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            contenidoResolucionCell.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            contenidoResolucionCell.Colspan = 6;
            contenidoResolucionCell.PaddingBottom = 3;
            contenidoResolucionCell.Border = PdfPCell.BOX;

            PdfPCell celdaInfo = new PdfPCell(new Phrase("Información Bancaria", new Font(Font.HELVETICA, 8, Font.BOLD, BaseColor.Black)));
            celdaInfo.BackgroundColor = BaseColor.LightGray;
            celdaInfo.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            celdaInfo.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            celdaInfo.Colspan = 6;
            celdaInfo.PaddingBottom = 3;
            celdaInfo.Border = PdfPCell.BOX;

            // Fixed text for the two bank-information cells, printed the same for every credit
            // note.
            var textoC = $"COLONES\nCTA 000000001\nCC 00000000000000001\nIBAN CR00000000000000000001";
            var textoD = $"DÓLARES\nCTA 000000002\nCC 00000000000000002\nIBAN CR00000000000000000002";
            PdfPCell contenidoInfoCell = new PdfPCell(new Phrase(textoC, datosImp));
            contenidoInfoCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            contenidoInfoCell.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            // The two Colspan 3 cells share the last row by width, not by half: the left gets
            // 2+2+3 = 7 of 19 units and the right 6+3+3 = 12.
            contenidoInfoCell.Colspan = 3;
            contenidoInfoCell.PaddingBottom = 3;
            contenidoInfoCell.Border = PdfPCell.BOX;

            PdfPCell contenidoInfoCellD = new PdfPCell(new Phrase(textoD, datosImp));
            contenidoInfoCellD.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            contenidoInfoCellD.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            contenidoInfoCellD.Colspan = 3;
            contenidoInfoCellD.PaddingBottom = 3;
            contenidoInfoCellD.Border = PdfPCell.BOX;


            // The add order sets the rows: resolution title, resolution text, bank title, then
            // both bank cells on one row.
            tablaSellos.AddCell(celdaResolucion);
            tablaSellos.AddCell(contenidoResolucionCell);
            tablaSellos.AddCell(celdaInfo);
            tablaSellos.AddCell(contenidoInfoCell);
            tablaSellos.AddCell(contenidoInfoCellD);

            return tablaSellos;
        }
    }
}
