/*
 * Plain data classes that describe a credit note: one root object holding the issuer, the
 * receiver, an array of detail lines, a totals summary and the regulation reference. They carry no
 * logic or validation. Unset strings and objects stay null and numbers stay zero, and the report
 * code reads them as given.
 */
using System;

namespace Model.Entities
{
    public class NotaCreditoElectronica
    {
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        /// <summary>
        /// Days of credit. The tests expect the report to print FechaEmision plus this many days on
        /// every page.
        /// </summary>
        public int PlazoCredito { get; set; }
        public string Clave { get; set; }
        public NotaCreditoElectronicaEmisor Emisor { get; set; }
        public NotaCreditoElectronicaReceptor Receptor { get; set; }
        public NotaCreditoElectronicaDetalleServicioLineaDetalle[] DetalleServicio { get; set; }
        public NotaCreditoElectronicaResumenFactura ResumenFactura { get; set; }
        public NotaCreditoElectronicaNormativa Normativa { get; set; }
    }

    /// <summary>
    /// This is also the issuer type of FacturaElectronica, so changes here affect invoice headers
    /// too.
    /// </summary>
    public class NotaCreditoElectronicaEmisor
    {
        public string Nombre { get; set; }
        public NotaCreditoElectronicaEmisorTelefono Telefono { get; set; }
        public NotaCreditoElectronicaIdentificacion Identificacion { get; set; }
        public string CorreoElectronico { get; set; }
        public NotaCreditoElectronicaEmisorUbicacion Ubicacion { get; set; }
    }

    public class NotaCreditoElectronicaEmisorTelefono
    {
        public string CodigoPais { get; set; }
        public string NumTelefono { get; set; }
    }

    public class NotaCreditoElectronicaEmisorUbicacion
    {
        public string Provincia { get; set; }
        public string Canton { get; set; }
        public string OtrasSenas { get; set; }
    }

    //Identificación del emisor y del receptor.
    public class NotaCreditoElectronicaIdentificacion
    {
        public string Numero { get; set; }
    }

    public class NotaCreditoElectronicaReceptor
    {
        public string Nombre { get; set; }
        public NotaCreditoElectronicaIdentificacion Identificacion { get; set; }
        public string CorreoElectronico { get; set; }
    }

    public class NotaCreditoElectronicaDetalleServicioLineaDetalle
    {
        public string NumeroLinea { get; set; }
        public decimal Cantidad { get; set; }
        public string UnidadMedida { get; set; }
        public string Detalle { get; set; }
        public decimal PrecioUnitario { get; set; }
        /// <summary>
        /// The value is stored, not derived, so the caller supplies it, e.g. Cantidad 2 ×
        /// PrecioUnitario 1250.50 = 2501.00 in the example program.
        /// </summary>
        public decimal MontoTotalLinea { get; set; }
    }

    /// <summary>
    /// Each total is set by the caller, and none is checked against the detail lines or against the
    /// other totals.
    /// </summary>
    public class NotaCreditoElectronicaResumenFactura
    {
        public string CodigoMoneda { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal TotalMercanciasGravadas { get; set; }
        public decimal TotalMercanciasExentas { get; set; }
        public decimal TotalGravado { get; set; }
        public decimal TotalExento { get; set; }
        public decimal TotalVenta { get; set; }
        public decimal TotalDescuentos { get; set; }
        public decimal TotalVentaNeta { get; set; }
        public decimal TotalImpuesto { get; set; }
        public decimal TotalComprobante { get; set; }
    }

    public class NotaCreditoElectronicaNormativa
    {
        public string NumeroResolucion { get; set; }
        /// <summary>
        /// This is a string rather than a DateTime, so it keeps whatever format the caller wrote.
        /// </summary>
        public string FechaResolucion { get; set; }
    }
}
